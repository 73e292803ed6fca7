using UnityEngine;

/// <summary>
/// 游戏开始的界面
/// </summary>
public class StartPanel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Only hides the game and game-over panels. It does not activate itself.
    /// </summary>
    public void ShowStartPanel()//游戏开始界面
    {
        GameManager.gameManagerInstace.gamePanel.gameObject.SetActive(false);
        GameManager.gameManagerInstace.gameoverPanel.gameObject.SetActive(false);
    }
}
