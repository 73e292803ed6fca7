/*
 * Scene-level controller kept in a static singleton that the panels reach through
 * gameManagerInstace. Awake loads the saved data through CommonDefine.InitGameData and fits the
 * canvas and camera to the screen. Start runs the one-time analytics and ad setup, shows the game
 * panel and counts the launch, guarded by a static flag. It also drives the end-of-day flow, the
 * periodic rating prompt, interstitial ad pacing and on-screen messages.
 */
using UnityEngine;
public class GameManager : MonoBehaviour
{

    [HideInInspector]
    public float lastShowAdTime;

    public enGameStatus gameState;
    /// <summary>
    /// Static, so it outlives a replaced GameManager; Start's setup therefore runs only once per
    /// process.
    /// </summary>
    public static bool isGameInit;

    public PromptMessagePrefab promptMessagePrefab;

    public static GameManager gameManagerInstace;

    public UnityEngine.UI.CanvasScaler canvasScaler;

    [HideInInspector]
    public float screenWidth;
    [HideInInspector]
    public float screenHeight;
    public StartPanel startPanel;
    public GamePanel gamePanel;
    public GameoverPanel gameoverPanel;
    public MoneyPanel moneyPanel;
    public StorePanel storePanel;
    public AudioManager audioManager;
    public bool isVibrateOn;
    [HideInInspector]
    public int bgColorCount;//元素方块一共几套颜色
    [HideInInspector]
    public bool isWin = false;// 这天是否赢了

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A later instance replaces the earlier one: the earlier GameObject is destroyed and the
        // static field points to the new instance.
        if (gameManagerInstace == null)
        {
            gameManagerInstace = this;
        }
        else//如果gameManagerInstace不是空，也就是说已经实例化过了，又来了一个实例化，就会把第二个给删除了，让gameManagerInstace始终是一个
        {
            DestroyImmediate(gameManagerInstace.gameObject);
            gameManagerInstace = this;
        }

        gameState = enGameStatus.Idel;

        CommonDefine.InitGameData();

        UIAdaptation();

        bgColorCount = 6;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (!isGameInit)
        {
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", CommonDefine.channelId.ToString());

            AdController.adControllerInsta.InitAd(enSDKType.CSJ, enAdType.Banner, "YOUR_CSJ_APP_ID", "YOUR_CSJ_BANNER_ID", "");
            AdController.adControllerInsta.InitAd(enSDKType.CSJ, enAdType.Interstitial, "YOUR_CSJ_APP_ID", "YOUR_CSJ_INTERSTITIAL_ID", "");
            AdController.adControllerInsta.InitAd(enSDKType.CSJ, enAdType.Rewarded, "YOUR_CSJ_APP_ID", "YOUR_CSJ_REWARDED_ID", "");

            // Starts the 20-second spacing checked by ShowChayeAds, so no interstitial appears in
            // the first 20 seconds.
            lastShowAdTime = Time.time;
            isGameInit = true;
            gamePanel.ShowGamePanel();

            CommonDefine.SaveGameCount();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void UIAdaptation()
    {
        // Compares aspect ratios without division. A screen wider than 1080:1920 matches height
        // and widens the reference width; otherwise width is matched. For 1080x2340, width is
        // matched and screenHeight = 1080*2340/1080 = 2340. The width formula uses integer
        // division, so 2560x1440 gives 3413.
        if (Screen.width * 1920 > 1080 * Screen.height)
        {
            canvasScaler.matchWidthOrHeight = 1;
            screenWidth = 1920 * Screen.width / Screen.height;
            screenHeight = 1920;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;
            screenWidth = 1080;
            screenHeight = 1080 * Screen.height / Screen.width;

        }
        // The field of view scales with how much taller the screen is than 16:9 portrait:
        // 1080x1920 keeps 60, and 1080x2340 gives about 73.
        float deviceRatio = ((float)Screen.height / Screen.width) * (1080f / 1920f);
        Camera.main.fieldOfView = deviceRatio * 60f;
        storePanel.InitStorePanelContent();
    }

    public void DoGameover()
    {
        if (isWin)
        {
            CommonDefine.SaveCurrentDayIndex();
        }
        ShowPingLun();
        ShowChayeAds();
        gameoverPanel.ShowGameoverPanel();
    }

    public void ShowPingLun()
    {
        // The prompt is offered while no rating is recorded and the launch count is a multiple of
        // 10, such as the 10th or 20th launch. OnPingLunComplete records a result of 0, which
        // stops further prompts.
        if (!CommonDefine.IsHaoPing() && CommonDefine.GetGameCount() % 10 == 0)
        {
            DialogController.ShowPingLun(CommonDefine.AppId, new DialogController.OnPopupComplete(OnPingLunComplete));
        }
    }
    public void OnPingLunComplete(int p)
    {
        if (p == 0)
        {
            CommonDefine.SaveHaoPing();
        }
    }


    public void ShowChayeAds()
    {
        if (CommonDefine.isShowAd && Time.time - lastShowAdTime >= 20)
        {
            AdController.adControllerInsta.ShowInterstitialAd();
            lastShowAdTime = Time.time;
        }
    }
    public void ShowMessage(string text, bool isError, Vector3 startPos)
    {
        PromptMessagePrefab prompt = Instantiate(promptMessagePrefab, transform);
        prompt.ShowPromptMessage(text, isError, startPos);
    }
}
