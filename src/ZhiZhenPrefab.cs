/*
 * Moves a trailing pointer across the trading screen. It travels linearly from minX to maxX in 16
 * seconds, taking a random vertical step every second. When it reaches the right edge, the game
 * panel's DoGameEnd is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 股票数据变动指针
/// </summary>
public class ZhiZhenPrefab : MonoBehaviour
{
    [HideInInspector]
    public int zhiZhenMinX = -345;
    [HideInInspector]
    public int zhiZhenMaxX = 400;
    [HideInInspector]
    public int zhiZhenMinY = -280;
    [HideInInspector]
    public int zhiZhenMaxY = 235;

    int maxDisY = 200;

    Tween moveXTween;
    int targetY;

    public TrailRenderer thisTrailRender;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void InitZhiZhen()
    {
        // The trail is disabled while the pointer jumps to its start, so the jump is not drawn.
        // The start height lies between minY and maxY / 2, which is 117 after integer division.
        thisTrailRender.enabled = false;
        transform.localPosition = new Vector3(zhiZhenMinX, CommonDefine.RandomInt(zhiZhenMinY, zhiZhenMaxY / 2), 0);
        thisTrailRender.enabled = true;
        gameObject.SetActive(false);
    }

    public void ShowZhiZhen()
    {
        gameObject.SetActive(true);
        moveXTween = transform.DOLocalMoveX(zhiZhenMaxX, 16f).SetEase(Ease.Linear);
        StartCoroutine(MoveYAni());
    }
    public IEnumerator MoveYAni()
    {
        do
        {
            // Each step moves up to 200 from the current height and is clamped to the track.
            // Example: at 100, a roll of +200 gives 300, which is clamped to 235.
            targetY = (int)(transform.localPosition.y + CommonDefine.RandomInt(-maxDisY, maxDisY));
            if (targetY > zhiZhenMaxY)
            {
                targetY = zhiZhenMaxY;
            }
            else if (targetY < zhiZhenMinY)
            {
                targetY = zhiZhenMinY;
            }
            transform.DOLocalMoveY(targetY, 1f).SetEase(Ease.Linear);
            // A step is taken every second until the x tween reaches maxX, so a round has about 16
            // steps.
            yield return new WaitForSeconds(1f);
        } while (transform.localPosition.x < zhiZhenMaxX);
        Debug.Log("游戏结束");
        GameManager.gameManagerInstace.gamePanel.DoGameEnd();
    }
}
