/*
 * Shows the current balance and plays a floating message and particle effect for each change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 存钱的界面
/// </summary>
public class MoneyPanel : MonoBehaviour
{
    public Text currentMoneyText;

    public TeXiaoPrefab getMoneyTeXiaoPrefab;
    public TeXiaoPrefab useMoneyTeXiaoPrefab;

    public Transform teXiaoHolderTra;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RefreshCurrentMoneyText(long count)
    {
        currentMoneyText.text = CommonDefine.NumberToString(count);
        // The change is the new value minus the stored moneyCount, so callers must pass the new
        // total before they update moneyCount. If it is zero, no message or effect is shown.
        long bianDongCount = count - CommonDefine.moneyCount;
        if (bianDongCount > 0)
        {
            GameManager.gameManagerInstace.ShowMessage("+" + CommonDefine.NumberToString(bianDongCount), false,currentMoneyText.transform.position);
            TeXiaoPrefab getMoneyTeXiaoPre = Instantiate(getMoneyTeXiaoPrefab, teXiaoHolderTra);
            getMoneyTeXiaoPre.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        }
        else if (bianDongCount < 0)
        {
            GameManager.gameManagerInstace.ShowMessage(CommonDefine.NumberToString(bianDongCount), true, currentMoneyText.transform.position);
            TeXiaoPrefab useMoneyTeXiaoPre = Instantiate(useMoneyTeXiaoPrefab, teXiaoHolderTra);
            useMoneyTeXiaoPre.transform.position = new Vector3(currentMoneyText.transform.position.x, currentMoneyText.transform.position.y, 0);
        }
    }
}
