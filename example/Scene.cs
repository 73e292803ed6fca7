// The host's part, what the scene and prefabs hold in Unity: creates the GameObjects and components,
// sets their public fields, wires the buttons and the rent bar, and runs the engine's frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's object tree by hand and drives it from text commands. The buttons table maps
/// each button's name to its GameObject and click action, canvas is the root that Show prints, and
/// audioManager is kept for the tap sound.
/// </summary>
public class Scene
{
    Transform canvas;
    AudioManager audioManager;
    /// <summary>
    /// Keyed by the name passed to Button. A second button with the same name would replace the
    /// first, so each name must be unique to stay tappable.
    /// </summary>
    Dictionary<string, Tuple<GameObject, Action>> buttons = new Dictionary<string, Tuple<GameObject, Action>>();

    /// <summary>
    /// Builds the scene afresh, progress kept in prefsFile, and runs its first frame.
    /// </summary>
    public static Scene Load(string prefsFile)
    {
        // Reset must come first, because every new GameObject adds itself to the engine's roots
        // and a Reset after Build would drop the scene just made. Reset also opens the prefs file,
        // so values read during the first frame come from it.
        Engine.Reset(prefsFile);
        Scene scene = new Scene();
        scene.Build();
        // This runs exactly one frame: Run(deltaTime) gives Math.Round(1) = 1. Each active
        // component therefore gets Awake, Start and one Update before the caller's first Show.
        Engine.Run(Time.deltaTime);
        return scene;
    }

    void Build()
    {
        // The camera sits beside the canvas, not under it, so Show never lists it.
        Add<Camera>("Main Camera", null);
        canvas = Go("Canvas", null);
        canvas.gameObject.AddComponent<Canvas>();
        GameManager gameManager = canvas.gameObject.AddComponent<GameManager>();
        gameManager.canvasScaler = canvas.gameObject.AddComponent<CanvasScaler>();

        // The prefabs stay out of play under an inactive object.
        Transform prefabs = Go("Prefabs", null);
        // Children get no frames because activeInHierarchy checks parents. The prefab objects keep
        // activeSelf true, and Instantiate copies that flag, so their clones are live once placed
        // under an active parent.
        prefabs.gameObject.SetActive(false);
        // The chained assignment stores the prefab both in GameManager's field and in a local used
        // to wire its label.
        PromptMessagePrefab prompt = gameManager.promptMessagePrefab = Add<PromptMessagePrefab>("PromptMessage", prefabs);
        prompt.thisText = Label("Prompt", prompt.transform);
        ZhiZhenPrefab zhiZhen = Add<ZhiZhenPrefab>("ZhiZhen", prefabs);
        // ZhiZhen reaches the game only through ComputerPrefab.zhiZhenPrefab, set below.
        zhiZhen.thisTrailRender = zhiZhen.gameObject.AddComponent<TrailRenderer>();

        // Kept on the Scene as well, so Do can ask for the button sound on every tap.
        audioManager = gameManager.audioManager = Add<AudioManager>("Audio", canvas);
        audioManager.clipAudioSource = audioManager.gameObject.AddComponent<AudioSource>();
        // Each clip is an empty asset; its name is what identifies it when it plays.
        audioManager.buttonAudio = new AudioClip { name = "button" };
        audioManager.buttonWuXiaoAudio = new AudioClip { name = "buttonWuXiao" };
        audioManager.diLeiMoveAudio = new AudioClip { name = "diLeiMove" };
        audioManager.diLeiBoomAudio = new AudioClip { name = "diLeiBoom" };
        audioManager.shakeTouZiAudio = new AudioClip { name = "shakeTouZi" };
        audioManager.shakeDownTouZiAudio = new AudioClip { name = "shakeDownTouZi" };

        gameManager.startPanel = Add<StartPanel>("StartPanel", canvas);

        GamePanel gamePanel = gameManager.gamePanel = Add<GamePanel>("GamePanel", canvas);
        gamePanel.currentDayText = Label("Day", gamePanel.transform);
        gamePanel.startGroupGo = Go("StartGroup", gamePanel.transform).gameObject;
        // Button returns the button's Transform, so the label is its child and shows only while
        // the start group is active.
        gamePanel.startButtonText = Label("StartLabel", Button("Start", gamePanel.startGroupGo, gamePanel.OnStartButtonClick));
        Button("Store", gamePanel.startGroupGo, gamePanel.OnStoreButtonClick);
        Button("Rank", gamePanel.startGroupGo, gamePanel.OnRankButtonClick);
        gamePanel.gameGroupGo = Go("GameGroup", gamePanel.transform).gameObject;

        ComputerPrefab computer = gamePanel.computer = Add<ComputerPrefab>("Computer", gamePanel.gameGroupGo.transform);
        computer.computerScreenTra = Go("Chart", computer.transform);
        computer.buyPiontLineTra = Go("BuyLine", computer.computerScreenTra);
        computer.zhiZhenPrefab = zhiZhen;
        computer.currentGuPiaoMoneyText = Label("Stock", Go("StockGroup", computer.transform));
        computer.yingLiBiLiText = Label("Gain", computer.transform);
        computer.tiShiText = Label("Tip", computer.transform);
        computer.computerStartGroupGo = Go("StakeGroup", computer.transform).gameObject;
        // The lambdas fix the stake choice for each button: Quarter passes 0, Half 1 and AllIn 2.
        Button("Quarter", computer.computerStartGroupGo, () => computer.OnChoseTouZiBiLiButtonClick(0));
        Button("Half", computer.computerStartGroupGo, () => computer.OnChoseTouZiBiLiButtonClick(1));
        computer.allInText = Label("AllInLabel", Button("AllIn", computer.computerStartGroupGo, () => computer.OnChoseTouZiBiLiButtonClick(2)));
        computer.computerGameGroupGo = Go("TradeGroup", computer.transform).gameObject;
        // An Image on the button object makes Show print the button's colour under the names Buy
        // and Sell.
        computer.buyButtonImage = Button("Buy", computer.computerGameGroupGo, computer.OnBuyButtonClick).gameObject.AddComponent<Image>();
        computer.sellButtonImage = Button("Sell", computer.computerGameGroupGo, computer.OnSellButtonClick).gameObject.AddComponent<Image>();

        ShouZuPanel shouZuPanel = gamePanel.shouZuPanel = Add<ShouZuPanel>("RentPanel", gamePanel.transform);
        shouZuPanel.titleText = Label("RentTitle", shouZuPanel.transform);
        shouZuPanel.shangPinCountText = Label("Owned", shouZuPanel.transform);
        shouZuPanel.yuGuZuJinText = Label("Estimate", shouZuPanel.transform);
        shouZuPanel.currentZuJinText = Label("Rent", shouZuPanel.transform);
        shouZuPanel.bar = Add<Scrollbar>("Bar", shouZuPanel.transform);
        // The scrollbar's new value is dropped; the listener only learns that it changed.
        shouZuPanel.bar.onValueChanged.AddListener(value => shouZuPanel.OnBarValueChange());
        shouZuPanel.queDingButtonGo = Button("OK", shouZuPanel.gameObject, shouZuPanel.OnQueDingButtonClick).gameObject;

        MoneyPanel moneyPanel = gameManager.moneyPanel = Add<MoneyPanel>("MoneyPanel", canvas);
        moneyPanel.currentMoneyText = Label("Money", moneyPanel.transform);
        moneyPanel.teXiaoHolderTra = Go("Effects", moneyPanel.transform);
        moneyPanel.getMoneyTeXiaoPrefab = Effect("GetMoney", prefabs);
        moneyPanel.useMoneyTeXiaoPrefab = Effect("UseMoney", prefabs);

        GameoverPanel gameoverPanel = gameManager.gameoverPanel = Add<GameoverPanel>("GameoverPanel", canvas);
        gameoverPanel.dayBgImage = Add<Image>("DayBg", gameoverPanel.transform);
        gameoverPanel.dayText = Label("OverDay", gameoverPanel.transform);
        gameoverPanel.dayTitleText = Label("Title", gameoverPanel.transform);
        gameoverPanel.touRuTitleText = Label("StakeTitle", gameoverPanel.transform);
        gameoverPanel.touRuMoneyText = Label("Stake", gameoverPanel.transform);
        gameoverPanel.shouYiTitleText = Label("ProfitTitle", gameoverPanel.transform);
        gameoverPanel.shouYiMoneyText = Label("Profit", gameoverPanel.transform);
        gameoverPanel.totalMoneyTitleText = Label("TotalTitle", gameoverPanel.transform);
        gameoverPanel.totalMoneyText = Label("Total", gameoverPanel.transform);
        gameoverPanel.rewardButtonText = Label("RewardLabel", Button("Reward", gameoverPanel.gameObject, gameoverPanel.OnRewardButtonClick));
        gameoverPanel.homeButtonText = Label("HomeLabel", Button("Home", gameoverPanel.gameObject, gameoverPanel.OnHomeButtonClick));

        StorePanel storePanel = gameManager.storePanel = Add<StorePanel>("StorePanel", canvas);
        storePanel.scrollRect = storePanel.gameObject.AddComponent<ScrollRect>();
        // The cast holds because every GameObject here is given a RectTransform as its transform.
        storePanel.contentRectTransform = (RectTransform)Go("Content", storePanel.transform);
        // Makes five items named "1" to "5", so "tap 3" taps the third one, whose warning image is
        // "Warning3". listShangPin keeps the items in that order.
        for (int i = 1; i <= 5; i++)
        {
            ShangPinPrefab shangPin = Add<ShangPinPrefab>(i.ToString(), storePanel.contentRectTransform);
            shangPin.thisImage = shangPin.gameObject.AddComponent<Image>();
            shangPin.worningImage = Add<Image>("Warning" + i, shangPin.transform);
            // Button makes a child with the item's own name under the item. The entry in buttons
            // is that child, which counts as on screen only while the item and the store panel are
            // active.
            Button(shangPin.gameObject.name, shangPin.gameObject, shangPin.OnShangPinButtonClick);
            storePanel.listShangPin.Add(shangPin);
        }
        GouMaiPanel gouMaiPanel = storePanel.gouMaiPanel = Add<GouMaiPanel>("PurchasePanel", storePanel.transform);
        gouMaiPanel.priceText = Label("Price", gouMaiPanel.transform);
        gouMaiPanel.touZiHuiShouQiText = Label("Payback", gouMaiPanel.transform);
        gouMaiPanel.zuJinText = Label("WeeklyRent", gouMaiPanel.transform);
        gouMaiPanel.buttonGroupGo = Go("BuyButtons", gouMaiPanel.transform).gameObject;
        gouMaiPanel.totalPriceButtonText = Label("FullPriceLabel", Button("FullPrice", gouMaiPanel.buttonGroupGo, gouMaiPanel.OnTotalPriceButtonClick));
        // The off-price button's Transform is held so that two labels can hang under it.
        Transform offPrice = Button("OffPrice", gouMaiPanel.buttonGroupGo, gouMaiPanel.OnOffPriceButtonClick);
        gouMaiPanel.offPriceButtonText = Label("OffPriceLabel", offPrice);
        gouMaiPanel.offText = Label("OffLabel", offPrice);
        Button("Close", gouMaiPanel.gameObject, gouMaiPanel.OnHideGouMaiPanelButtonClick);
        // The Return button hangs on the store panel itself, so it can be tapped whenever the
        // store is shown.
        Button("Return", storePanel.gameObject, storePanel.OnReturnButtonClick);
    }

    Transform Go(string name, Transform parent)
    {
        // A new GameObject registers itself as a root. Setting parent then moves it under the
        // parent, and a null parent leaves it a root.
        Transform transform = new GameObject(name).transform;
        transform.parent = parent;
        return transform;
    }

    T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Go(name, parent).gameObject.AddComponent<T>();
    }

    Text Label(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    Transform Button(string name, GameObject group, Action onClick)
    {
        // No Button component is made: a button is an empty object, and its click is the Action
        // that Do calls by name.
        Transform button = Go(name, group.transform);
        buttons[name] = Tuple.Create(button.gameObject, onClick);
        return button;
    }

    TeXiaoPrefab Effect(string name, Transform parent)
    {
        TeXiaoPrefab effect = Add<TeXiaoPrefab>(name, parent);
        effect.thisParticleSystem = effect.gameObject.AddComponent<ParticleSystem>();
        effect.thisParticleSystem.main.duration = 1f;
        return effect;
    }

    /// <summary>
    /// Plays one input line, "tap NAME" or "wait S", and gives the screen after it.
    /// </summary>
    public string Do(string line)
    {
        // Splits at the first space only, so "tap Buy" gives ["tap", "Buy"] and "tap Foo Bar"
        // keeps "Foo Bar" whole. Trim drops outer spaces, but a double space after the verb leaves
        // a leading space and the lookup fails.
        string[] words = line.Trim().Split(' ', 2);
        // The invariant culture makes "0.5" parse under any locale. Run then rounds 0.5 × 30 to 15
        // frames, while "wait 0.01" rounds to 0 frames and only reprints the screen.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (words.Length == 2 && words[0] == "tap" && buttons.TryGetValue(words[1], out Tuple<GameObject, Action> button))
        {
            // activeInHierarchy checks every ancestor, so a button inside a hidden panel or group
            // is refused and the screen is not reprinted.
            if (!button.Item1.activeInHierarchy)
            {
                return words[1] + " is not on screen";
            }
            // The button sound is asked for before the handler runs.
            audioManager.PlaybuttonAudio();
            // The handler runs between frames and no frame follows it here. Update results and
            // Destroy calls therefore take effect only at the next wait, though a coroutine the
            // handler starts runs to its first yield at once.
            button.Item2();
        }
        else
        {
            // Any other input, including an unknown button name, gets this hint and no screen.
            return "Say 'tap NAME' (a button) or 'wait SECONDS'";
        }
        return Show();
    }

    /// <summary>
    /// Every active Text as "name: text", and every active Image's colour.
    /// </summary>
    public string Show()
    {
        StringBuilder screen = new StringBuilder();
        Show(canvas, screen);
        return screen.ToString();
    }

    void Show(Transform transform, StringBuilder screen)
    {
        // Children are reached only through active parents, so checking activeSelf here is enough
        // to skip everything under an inactive object.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        Text text = transform.gameObject.GetComponent<Text>();
        if (text != null)
        {
            // Output is depth-first in creation order: a node's Text line, then its Image line,
            // then its children.
            screen.AppendLine(transform.gameObject.name + ": " + text.text);
        }
        Image image = transform.gameObject.GetComponent<Image>();
        if (image != null)
        {
            // Color's ToString gives a name for the stock colours and RGBA numbers otherwise.
            screen.AppendLine(transform.gameObject.name + ": " + image.color);
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), screen);
        }
    }
}
