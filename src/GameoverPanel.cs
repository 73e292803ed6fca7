/*
 * End-of-day summary screen. ShowGameoverPanel picks the title and background colour from
 * GameManager.isWin and the balance, then fills the labels in Chinese or English. It shows the bid
 * and the day's profit from the game panel's computer, plus the account total, and re-enables the
 * reward button. The reward button runs a rewarded video ad: only the DoReward callback adds
 * rewardCount to the balance and saves it, while the other two callbacks just show an error
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameoverPanel : MonoBehaviour
{
    public Image dayBgImage;
    public Text dayText;
    public Text dayTitleText;

    public Text touRuTitleText;
    public Text touRuMoneyText;
    public Text shouYiTitleText;
    public Text shouYiMoneyText;
    public Text totalMoneyTitleText;
    public Text totalMoneyText;

    public Text rewardButtonText;

    public Text homeButtonText;

    /// <summary>
    /// Captured when the panel opens, so later changes to the computer's bid do not alter what
    /// DoReward pays.
    /// </summary>
    private long rewardCount;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowGameoverPanel()
    {




        // The reward equals the day's bid amount.
        rewardCount = GameManager.gameManagerInstace.gamePanel.computer.touRuMoneyCount;

        if (GameManager.gameManagerInstace.isWin)
        {
            dayBgImage.color = Color.green;
            if (CommonDefine.isChinese)
            {
                // The alternate title appears at 100000000 or more, the same threshold at which
                // NumberToString switches to the Y unit.
                if (CommonDefine.moneyCount >= 100000000)
                {
                    dayTitleText.text = "我是亿万富翁！";
                }
                else
                {
                    dayTitleText.text = "离亿万富翁又近了一点！";
                }

            }
            else
            {
                if (CommonDefine.moneyCount >= 100000000)
                {
                    dayTitleText.text = "I'm a billionaire！";

                }
                else
                {
                    dayTitleText.text = "It's a little closer to being a billionaire！";
                }
            }
        }
        else
        {
            dayBgImage.color = Color.yellow;
            if (CommonDefine.isChinese)
            {
                dayTitleText.text = "想不到韭菜竟然是我~";
            }
            else
            {
                dayTitleText.text = "The clown turned out to be me";
            }
        }

        if (CommonDefine.isChinese)
        {
            // GamePanel.DoGameEnd advances the day index before opening this panel, so the
            // finished day is one less than the stored index.
            dayText.text = "第 " + (CommonDefine.currentDayIndex - 1) + " 天";
            touRuTitleText.text = "叫价金额";
            shouYiTitleText.text = "收益";
            totalMoneyTitleText.text = "账户总额";
            rewardButtonText.text = "获取¥ " + rewardCount;
            homeButtonText.text = "返回";
        }
        else
        {
            dayText.text = "Day " + (CommonDefine.currentDayIndex - 1);
            touRuTitleText.text = "Investment amount";
            shouYiTitleText.text = "profit";
            totalMoneyTitleText.text = "Total account";
            rewardButtonText.text = "Gain¥ " + rewardCount;
            homeButtonText.text = "Return";
        }

        touRuMoneyText.text = "¥ " + CommonDefine.NumberToString(GameManager.gameManagerInstace.gamePanel.computer.touRuMoneyCount);
        shouYiMoneyText.text = "¥ " + CommonDefine.NumberToString(GameManager.gameManagerInstace.gamePanel.computer.dayYingLiMoneyCount);
        totalMoneyText.text = "¥ " + CommonDefine.NumberToString(CommonDefine.moneyCount);
        // Reactivated every time the panel shows, because DoReward hides it after a payout; this
        // limits the reward to once per showing.
        rewardButtonText.transform.parent.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    public void OnHomeButtonClick()
    {
        GameManager.gameManagerInstace.gamePanel.ShowGamePanel();
    }
    public void OnRewardButtonClick()
    {
        // The callbacks are passed in order: the payout, the not-finished message and the no-ad
        // message. AdController decides which one runs.
        AdController.adControllerInsta.ShowRewardBasedVideoAd(new AdCallBack(DoReward), new AdCallBack(DoNotFinishAd), new AdCallBack(DoNoAds));
    }


    void DoReward()
    {
        // The display is refreshed with the summed value before the field itself is updated. The
        // new balance is then saved so the payout survives a restart.
        GameManager.gameManagerInstace.moneyPanel.RefreshCurrentMoneyText(CommonDefine.moneyCount + rewardCount);
        CommonDefine.moneyCount += rewardCount;
        CommonDefine.SaveMoneyCount();
        rewardButtonText.transform.parent.gameObject.SetActive(false);
        if (CommonDefine.isChinese)
        {
            GameManager.gameManagerInstace.ShowMessage("成功解锁关卡 " + CommonDefine.currentDayIndex, false, Vector3.zero);
        }
        else
        {
            GameManager.gameManagerInstace.ShowMessage("unlock the level " + CommonDefine.currentDayIndex, false, Vector3.zero);
        }
    }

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
}
