/*
 * Shows price, payback and rent details for one store item, and buys it either at full price or at
 * 70 percent after a rewarded ad. Both paths take money from CommonDefine.moneyCount, save it,
 * mark the item bought through CommonDefine.SetBuyShangPinIndex, and refresh the item's look. The
 * full-price path buys immediately. The discount path checks the balance, then waits for the ad's
 * reward callback before charging.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商品购买面板
/// </summary>
public class GouMaiPanel : MonoBehaviour
{
    public Text priceText;//价格
    public Text touZiHuiShouQiText;//投资回收计划
    public Text zuJinText;//租金
    public Text totalPriceButtonText;
    public Text offPriceButtonText;
    public Text offText;

    /// <summary>
    /// The item passed to ShowGouMaiPanel. The button handlers and ad callbacks act on it.
    /// </summary>
    private ShangPinPrefab thisShangPin;
    private long totalPrice;//物品全价
    private long offPrice;//物品打7折

    public GameObject buttonGroupGo;//按钮组

    /// <summary>
    /// Prices are worked out here when the panel opens, so the buttons always use the item shown
    /// last.
    /// </summary>
    public void ShowGouMaiPanel(ShangPinPrefab shangPin)
    {
        thisShangPin = shangPin;
        totalPrice = shangPin.thisShangPinData.jiaGe;
        // The discount price is 70% of full price, truncated by the cast. For example, a price
        // of 999 gives 699.
        offPrice =(long)( totalPrice*0.7f);
        if (CommonDefine.isChinese)
        {
            priceText.text = "价格：" + CommonDefine.NumberToString(totalPrice);
            touZiHuiShouQiText.text = "投资回收期：" + CommonDefine.NumberToString(shangPin.thisShangPinData.touZiHuiShouQi) + " 周";
            zuJinText.text = "获取租金：" + CommonDefine.NumberToString(shangPin.thisShangPinData.profitPerWeek) + "/周";
            totalPriceButtonText.text = "全价购买";
            offPriceButtonText.text = "¥" + CommonDefine.NumberToString(offPrice);
            offText.text = "七折";
        }
        else
        {
            priceText.text = "Price："+ CommonDefine.NumberToString(totalPrice);
            touZiHuiShouQiText.text = "Payback period："+ CommonDefine.NumberToString(shangPin.thisShangPinData.touZiHuiShouQi) + " week";
            zuJinText.text = "Get rent："+ CommonDefine.NumberToString(shangPin.thisShangPinData.profitPerWeek) + "/week";
            totalPriceButtonText.text = "Full price purchase";
            offPriceButtonText.text = "¥" + CommonDefine.NumberToString(offPrice);
            offText.text = "30% off";
        }
        // Purchase buttons are shown only for items that still need buying. Already owned items
        // only show their details.
        if (thisShangPin.isNeedBuy)
        {
            buttonGroupGo.SetActive(true);
        }
        else
        {
            buttonGroupGo.SetActive(false);
        }
        gameObject.SetActive(true);
    }

    //全价购买（直接购买）
    public void OnTotalPriceButtonClick()
    {
        // A balance exactly equal to the price is enough.
        if(CommonDefine.moneyCount>= totalPrice)
        {
            // The money text is refreshed before moneyCount drops, because MoneyPanel works out
            // the change by comparing the new value with the current moneyCount.
            GameManager.gameManagerInstace.moneyPanel.RefreshCurrentMoneyText(CommonDefine.moneyCount - totalPrice);
            CommonDefine.moneyCount -= totalPrice;
            CommonDefine.SaveMoneyCount();
            // The purchase is recorded before ShowShangPin, since ShowShangPin reads the owned
            // state back from CommonDefine.
            CommonDefine.SetBuyShangPinIndex(thisShangPin.shangPinIndex);
            thisShangPin.ShowShangPin();
            gameObject.SetActive(false);
        }
        else
        {
            if (CommonDefine.isChinese)
            {
                GameManager.gameManagerInstace.ShowMessage("钱不够啊！", true,transform.position);
            }
            else
            {
                GameManager.gameManagerInstace.ShowMessage("Not enough money！", true, transform.position);
            }
        }
    }

    //7折购买（看广告）
    public void OnOffPriceButtonClick()
    {
        // The balance is checked here, before the ad plays. The discount price is taken later in
        // DoReward.
        if (CommonDefine.moneyCount >= offPrice)
        {
            AdController.adControllerInsta.ShowRewardBasedVideoAd(DoReward, DoNotFinishAd, DoNoAds);
        }
        else
        {
            if (CommonDefine.isChinese)
            {
                GameManager.gameManagerInstace.ShowMessage("钱不够啊！", true, transform.position);
            }
            else
            {
                GameManager.gameManagerInstace.ShowMessage("Not enough money！", true, transform.position);
            }
        }
    }

    //获取奖励
    void DoReward()
    {
        // Runs only through the ad controller's reward callback. Display first, then deduction, as
        // in the full-price path.
        GameManager.gameManagerInstace.moneyPanel.RefreshCurrentMoneyText(CommonDefine.moneyCount - offPrice);
        CommonDefine.moneyCount -= offPrice;
        CommonDefine.SaveMoneyCount();
        CommonDefine.SetBuyShangPinIndex(thisShangPin.shangPinIndex);
        thisShangPin.ShowShangPin();
        if (CommonDefine.isChinese)
        {
            GameManager.gameManagerInstace.ShowMessage("购买成功 ",false, Vector3.zero);
        }
        else
        {
            GameManager.gameManagerInstace.ShowMessage("Successful purchase ",false, Vector3.zero);
        }
        gameObject.SetActive(false);
    }

    //播放广告未完成
    void DoNotFinishAd()
    {
        if (CommonDefine.isChinese)
        {
            GameManager.gameManagerInstace.ShowMessage("播放未完成，获取奖励失败！", true, Vector3.zero);
        }
        else
        {
            GameManager.gameManagerInstace.ShowMessage("Play is not completed, failed to get reward！", true, Vector3.zero);
        }
    }

    //没有广告了
    void DoNoAds()
    {
        if (CommonDefine.isChinese)
        {
            GameManager.gameManagerInstace.ShowMessage("广告没有了！", true, Vector3.zero);
        }
        else
        {
            GameManager.gameManagerInstace.ShowMessage("Failed to get advertisement！", true, Vector3.zero);
        }
    }
    
    public void OnHideGouMaiPanelButtonClick()//关闭商品界面
    {
        gameObject.SetActive(false);
    }
}
