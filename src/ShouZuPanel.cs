/*
 * Collects weekly rent from owned items. The estimate is the sum of profitPerWeek over the game
 * panel's owned list. A scrollbar swings back and forth, and its value at the moment of
 * confirmation sets a multiplier on the estimate. Confirming stops the swing, adds the rent to
 * moneyCount, saves it, and records the current day as collected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 周末收租界面
/// </summary>
public class ShouZuPanel : MonoBehaviour
{
    public Text titleText;
    public Text shangPinCountText;//商品数量
    public Text yuGuZuJinText;//预估租金
    public Text currentZuJinText;//当前租金
    private long totalZuJin;//总租金
    private long currentZuJin;//当前可收取租金 

    public Scrollbar bar;//进度条
    /// <summary>
    /// The multiplier is bar.value plus minBiLi. With the bar's 0 to 1 range this gives 0.5 to 1.5.
    /// </summary>
    float minBiLi = 0.5f;
    float maxBiLi = 1.5f;
    float currenBiLi;
    Coroutine barMoveCor;
    bool isShowBarMove;

    public GameObject queDingButtonGo;//确定按钮

    public void ShowShouZuPanel()
    {
        totalZuJin = 0;
        foreach (ShangPinPrefab spp in GameManager.gameManagerInstace.gamePanel.listMyShangPin)
        {
            totalZuJin += spp.thisShangPinData.profitPerWeek;
        }
        if (CommonDefine.isChinese)
        {
            titleText.text = "收租啦！";
            shangPinCountText.text = "拥有的固定资产：" + GameManager.gameManagerInstace.gamePanel.listMyShangPin.Count;
            yuGuZuJinText.text = "预估租金：¥" + CommonDefine.NumberToString(totalZuJin);
        }
        else
        {
            titleText.text = "Rent collection";
            shangPinCountText.text = "Owned fixed assets：" + GameManager.gameManagerInstace.gamePanel.listMyShangPin.Count;
            yuGuZuJinText.text = "Estimated rent：¥" + CommonDefine.NumberToString(totalZuJin);
        }
        currentZuJinText.text = null;
        queDingButtonGo.SetActive(true);
        gameObject.SetActive(true);
        ShowBarMoveCor();
    }

    //确认收租
    public void OnQueDingButtonClick()
    {
        StopBarMoveCor();
        StartCoroutine(HideShouZuPanelAni());
    }
    IEnumerator HideShouZuPanelAni()
    {
        // The display is refreshed before moneyCount grows, so MoneyPanel shows the positive
        // change.
        GameManager.gameManagerInstace.moneyPanel.RefreshCurrentMoneyText(CommonDefine.TryLong(CommonDefine.moneyCount + currentZuJin));
        CommonDefine.TryLong(CommonDefine.moneyCount += currentZuJin);
        CommonDefine.SaveMoneyCount();
        // The current day index is stored as already collected.
        CommonDefine.SaveGetZuJinIndex(CommonDefine.currentDayIndex);
        Debug.Log("第" + CommonDefine.currentDayIndex + "天，确认收租");
        // The confirm button is hidden for the two-second delay, so rent cannot be collected
        // twice.
        queDingButtonGo.SetActive(false);
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);
    }

    public void OnBarValueChange()
    {
        // Example: an estimate of 1000 with the bar at 0.75 gives a multiplier of 1.25 and 1250
        // rent.
        currenBiLi = bar.value + minBiLi;
        currentZuJin = (long)(currenBiLi * totalZuJin);
        if (CommonDefine.isChinese)
        {
            currentZuJinText.text = "实收租金：¥" + CommonDefine.NumberToString(currentZuJin);
        }
        else
        {
            currentZuJinText.text = "Actual rent：¥" + CommonDefine.NumberToString(currentZuJin);
        }
    }

    void ShowBarMoveCor()
    {
        if (barMoveCor != null)
        {
            StopBarMoveCor();
        }
        isShowBarMove = true;
        // The bar starts in the middle, which is a multiplier of exactly 1.
        bar.value = 0.5f;
        barMoveCor = StartCoroutine(barMoveAni());
    }
    void StopBarMoveCor()
    {
        if (barMoveCor != null)
        {
            isShowBarMove = false;
            StopCoroutine(barMoveCor);
        }
    }
    IEnumerator barMoveAni()
    {
        bool isUp = false;
        float targetValue = 0;
        float speed = 1.5f;
        while (isShowBarMove)
        {
            isUp = !isUp;
            if (isUp)
            {
                targetValue = 1f;
            }
            else
            {
                targetValue = 0f;
            }
            float startTime = Time.time;
            // Each swing alternates its target between 1 and 0 and lasts about 0.5 to 1.5 seconds,
            // depending on RandomInt. Lerp moves a fraction of the remaining distance each frame,
            // so the bar slows near the ends and may turn before reaching them.
            float limitTime = CommonDefine.RandomInt(5, 15) / 10f;
            while (isShowBarMove)
            {
                yield return new WaitForEndOfFrame();
                bar.value = Mathf.Lerp(bar.value, targetValue, speed * Time.deltaTime);
                if (Time.time - startTime >= limitTime)
                {
                    break;
                }
            }
            Debug.Log("targetValue = " + targetValue + "; limitTime = " + limitTime);
        }
    }
}
