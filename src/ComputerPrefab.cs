/*
 * Runs a timed buy-and-sell round on a moving pointer. The player stakes part of the saved money,
 * buys at one pointer height and sells at another, and the stake grows or shrinks with the height
 * difference. InitComputer resets state and spawns a fresh ZhiZhenPrefab. ShowComputer opens the
 * stake choice, and OnChoseTouZiBiLiButtonClick sets the stake and calls DoComputerStart.
 * DoComputerEnd settles the round into CommonDefine.moneyCount. CommonDefine.moneyCount is left
 * unchanged during play, and the untouched remainder is kept in ShengYuMoneyCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComputerPrefab : MonoBehaviour
{
    [HideInInspector]
    public long touRuMoneyCount;//投入的金额
    /// <summary>
    /// Set at round start to the saved balance minus the stake, and added back to the stock value
    /// when the round ends.
    /// </summary>
    private long ShengYuMoneyCount;//剩余的金额
    [HideInInspector]
    public long currentGuPiaoMoney;//股票的金额
    public Text currentGuPiaoMoneyText;
    public Text yingLiBiLiText;
    public Text allInText;

    public Transform buyPiontLineTra;

    /// <summary>
    /// Both hold the pointer's local y position, not a price.
    /// </summary>
    private float buyPointCount;//购买点-股票比率
    private float sellPointCount;//售出点-股票比率

    public Transform computerScreenTra;
    public ZhiZhenPrefab zhiZhenPrefab;
    [HideInInspector]
    public ZhiZhenPrefab zhiZhen;

    public Text tiShiText;
    public Coroutine tiShiCor;

    public GameObject computerStartGroupGo;
    public GameObject computerGameGroupGo;

    private float dayYingLiBiLi;//本次游戏盈利比例
    [HideInInspector]
    public long dayYingLiMoneyCount;//本次游戏盈利资金

    /// <summary>
    /// True between a buy and the following sell. It makes buy and sell alternate and tells
    /// DoComputerEnd whether a position is still open.
    /// </summary>
    bool isBuying;//是否已买入

    public Image buyButtonImage;
    public Image sellButtonImage;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// InitComputer leaves the panel hidden with all groups and buttons off. ShowComputer must be
    /// called to show it.
    /// </summary>
    public void InitComputer()
    {
        touRuMoneyCount = 0;
        currentGuPiaoMoney = 0;
        dayYingLiBiLi = 0;
        isBuying = false;
        RefreshZiJinGroup();
        buyButtonImage.gameObject.SetActive(false);
        sellButtonImage.gameObject.SetActive(false);
        buyButtonImage.color = Color.grey;
        sellButtonImage.color = Color.grey;
        buyPiontLineTra.gameObject.SetActive(false);
        computerStartGroupGo.SetActive(false);
        computerGameGroupGo.SetActive(false);
        if (CommonDefine.isChinese)
        {
            allInText.text = "满仓";
        }
        else
        {
            allInText.text = "All In";
        }
        // Any previous pointer is removed at once before a new one is spawned, so the screen never
        // holds two pointers.
        if (zhiZhen != null)
        {
            DestroyImmediate(zhiZhen.gameObject);
        }
        zhiZhen = Instantiate(zhiZhenPrefab, computerScreenTra);
        zhiZhen.InitZhiZhen();

        gameObject.SetActive(false);
    }
    public void ShowComputer()
    {
        gameObject.SetActive(true);
        computerStartGroupGo.SetActive(true);
        RefreshZiJinGroup();
    }

    public void DoComputerStart()
    {
        computerStartGroupGo.SetActive(false);
        computerGameGroupGo.SetActive(true);
        buyButtonImage.gameObject.SetActive(true);
        sellButtonImage.gameObject.SetActive(true);
        buyButtonImage.color = Color.green;
        RefreshZiJinGroup();
        // Only the display shows the stake as spent. MoneyPanel compares this value with the
        // unchanged moneyCount to show the deduction effect.
        GameManager.gameManagerInstace.moneyPanel.RefreshCurrentMoneyText(CommonDefine.moneyCount - touRuMoneyCount);
        ShengYuMoneyCount = CommonDefine.moneyCount - touRuMoneyCount;

        zhiZhen.ShowZhiZhen();
    }

    public void DoComputerEnd()
    {
        // The open position is sold first. gameState is set to GameEnd only afterwards, because
        // OnSellButtonClick returns early unless the state is Game.
        if (isBuying)
        {
            OnSellButtonClick();
        }
        buyButtonImage.gameObject.SetActive(false);
        sellButtonImage.gameObject.SetActive(false);
        // Profit compares the final stock value with the stake. Zero counts as a win.
        dayYingLiMoneyCount = currentGuPiaoMoney - touRuMoneyCount;
        if (dayYingLiMoneyCount >= 0)
        {
            GameManager.gameManagerInstace.isWin = true;
        }
        else
        {
            GameManager.gameManagerInstace.isWin = false;
        }
        // Example: with a balance of 1000 and a quarter stake, touRu is 250 and ShengYu is 750. If
        // the stock ends at 300, the new balance is 1050, profit is 50, and isWin is true.
        GameManager.gameManagerInstace.moneyPanel.RefreshCurrentMoneyText(CommonDefine.TryLong(ShengYuMoneyCount + currentGuPiaoMoney));
        CommonDefine.TryLong(CommonDefine.moneyCount = ShengYuMoneyCount + currentGuPiaoMoney);
        CommonDefine.SaveMoneyCount();
        currentGuPiaoMoneyText.text = null;
        GameManager.gameManagerInstace.gameState = enGameStatus.GameEnd;
        if (zhiZhen != null)
        {
            Destroy(zhiZhen.gameObject);
        }
    }
    /// <summary>
    /// 刷新资金组
    /// </summary>
    public void RefreshZiJinGroup()
    {
        currentGuPiaoMoneyText.text = CommonDefine.NumberToString(currentGuPiaoMoney);
        // A zero stake would divide by zero, so the ratio is forced to 0 instead.
        if (touRuMoneyCount == 0)
        {
            dayYingLiBiLi = 0;
        }
        else
        {
            dayYingLiBiLi = (float)(currentGuPiaoMoney - touRuMoneyCount) / touRuMoneyCount * 100;
        }
        if (dayYingLiBiLi >= 0)
        {
            yingLiBiLiText.color = Color.green;
        }
        else
        {
            yingLiBiLiText.color = Color.red;
        }
        // The cast truncates toward zero. A ratio of -0.5 is shown in red as "0%", and 20.9 is
        // shown as "20%".
        yingLiBiLiText.text = (int)dayYingLiBiLi + "%";
    }

    public void OnChoseTouZiBiLiButtonClick(int index)
    {
        switch (index)
        {
            case 0:
                // Integer division truncates. A balance of 1003 stakes 250 here and 501 in the
                // half case.
                touRuMoneyCount = CommonDefine.moneyCount / 4;
                currentGuPiaoMoney = touRuMoneyCount;
                DoComputerStart();
                break;
            case 1:
                touRuMoneyCount = CommonDefine.moneyCount / 2;
                currentGuPiaoMoney = touRuMoneyCount;
                DoComputerStart();
                break;
            case 2:
                // An all-in stake needs a completed rewarded ad. The round starts only from
                // DoReward.
                AdController.adControllerInsta.ShowRewardBasedVideoAd(DoReward, DoNotFinishAd, DoNoAds);
                break;
            default:
                break;
        }
        
    }

    //获取奖励
    void DoReward()
    {
        // The whole balance is staked, which leaves ShengYuMoneyCount at zero once DoComputerStart
        // runs.
        currentGuPiaoMoney = touRuMoneyCount = CommonDefine.moneyCount;
        DoComputerStart();
        if (CommonDefine.isChinese)
        {
            GameManager.gameManagerInstace.ShowMessage("满仓投入成功 ", false, Vector3.zero);
        }
        else
        {
            GameManager.gameManagerInstace.ShowMessage("Invest all your money ", false, Vector3.zero);
        }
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

    public void OnBuyButtonClick()
    {
        // Buying is ignored while a position is open or outside the Game state.
        if (isBuying || GameManager.gameManagerInstace.gameState != enGameStatus.Game)
        {
            return;
        }
        buyPiontLineTra.gameObject.SetActive(true);
        // The marker line is drawn at the pointer's current height, so the buy point is visible
        // while the pointer moves.
        buyPiontLineTra.localPosition = new Vector3(0, zhiZhen.transform.localPosition.y,0);

        buyPointCount = zhiZhen.transform.localPosition.y;
        isBuying = true;

        buyButtonImage.color = Color.grey;
        sellButtonImage.color = Color.green;
    }
    public void OnSellButtonClick()
    {
        if (!isBuying || GameManager.gameManagerInstace.gameState != enGameStatus.Game)
        {
            return;
        }
        buyPiontLineTra.gameObject.SetActive(false);

        sellPointCount = zhiZhen.transform.localPosition.y;
        float disYPos = sellPointCount - buyPointCount;
        float zhiZhenHeight = zhiZhen.zhiZhenMaxY - zhiZhen.zhiZhenMinY;
        // The height difference is scaled by the full track height and then by 0.4, so the largest
        // possible move is plus or minus 40 percent. Example: the track is 235 minus -280, which
        // is 515. Buying at -100 and selling at 157.5 gives 257.5 / 515 * 0.4 = 0.2, a 20 percent
        // gain.
        float yingLiCount = disYPos / zhiZhenHeight*0.4f;

        // Example: 1000 with a 0.2 gain becomes 1200, and with -0.1 it becomes 900. The long cast
        // drops any fraction.
        currentGuPiaoMoney = CommonDefine.TryLong((long)((1+ yingLiCount) * currentGuPiaoMoney));

        RefreshZiJinGroup();
        if(yingLiCount>=0)
        {
            GameManager.gameManagerInstace.ShowMessage((int)(yingLiCount*100) + "%",false, currentGuPiaoMoneyText.transform.parent.position);
        }
        else
        {
            GameManager.gameManagerInstace.ShowMessage((int)(yingLiCount*100) + "%",true, currentGuPiaoMoneyText.transform.parent.position);
        }
        isBuying = false;
        buyButtonImage.color = Color.green;
        sellButtonImage.color = Color.grey;
    }
}
