/*
 * Holds the game's global settings and save data as static members backed by Unity PlayerPrefs.
 * InitGameData must run first: it sets the ad flag and ad unit IDs and detects a Chinese system
 * language. It then loads the day index, the money balance and the ShangPinData table from a
 * Resources text asset into statics that the panels read and update. Setting switches, ShangPin
 * purchases, ZuJin days and the rating are stored as PlayerPrefs keys, and several of these count
 * only by whether the key exists. The rest are shared helpers: inclusive random draws, weighted
 * picks, number-to-text formatting, a reversible XOR-and-digits string encoding, MD5 hashing and
 * canvas coordinate conversion.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Reflection;
using System.ComponentModel;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// One row of the ShangPinConfigData table, holding the three long values from columns two to four
/// of the row exactly as parsed.
/// </summary>
public class ShangPinData
{
    public long jiaGe;
    public long touZiHuiShouQi;
    public long profitPerWeek;

    public ShangPinData(long jiaGe, long touZiHuiShouQi,long profitPerWeek)
    {
        this.jiaGe = jiaGe;
        this.touZiHuiShouQi = touZiHuiShouQi;
        this.profitPerWeek = profitPerWeek;
    }
}
public class CommonDefine
{
    /// <summary>
    /// The Umeng call in GameManager.Start passes this channel.
    /// </summary>
    public const enChannelId channelId = enChannelId.TapTap;
    /// <summary>
    /// Passed as the app identifier to the rating dialog in GameManager.ShowPingLun, and printed by
    /// InitGameData.
    /// </summary>
    public const string AppId = "YOUR_APP_STORE_ID";
    public static string admobBannerID;
    public static string admobinterID;
    public static string admobRewardID;

    /// <summary>
    /// Set by InitCurrentLauguage; the panels read it for every choice between Chinese and English
    /// text.
    /// </summary>
    public static bool isChinese;
    /// <summary>
    /// Column separator for the config rows parsed in ReadShangPinConfigData.
    /// </summary>
    public const string splitChar = ",";

    public const string AudioKey = "AudioKey";
    public const string MusicKey = "MusicKey";
    public const string VibrateKey = "VibrateKey";
    public const string BestScoreKey = "BestScoreKey";

    private const string HaoPingKey = "HaoPingKey";
    private const string GameCountKey = "GameCountKey";
    private const string CurrentDayIndexKey = "CurrentDayIndexKey1";
    private const string BuyShangPinIndexKey = "BuyShangPinIndexKey1";
    private const string ZuJinDayIndexKey = "ZuJinDayIndexKey1";
    public static bool isShowAd = true;
    public const string isShowAdKey = "isShowAdKey";
    /// <summary>
    /// InitGameData replaces this whole dictionary; until then it is empty, so
    /// GetShangPinConfigData returns null before init.
    /// </summary>
    public static Dictionary<int,ShangPinData> shangPinConfigData = new Dictionary<int, ShangPinData>();
    public const string MoneyCountKey = "MoneyCountKey1";
    /// <summary>
    /// Day index shared with the panels. It is 1 on a fresh install and is raised only through
    /// SaveCurrentDayIndex.
    /// </summary>
    public static int currentDayIndex;
    /// <summary>
    /// Live balance. Callers change this field and then call SaveMoneyCount to persist it, as
    /// GameoverPanel.DoReward does.
    /// </summary>
    public static long moneyCount;
    public static void InitGameID()
    {
        admobBannerID = "YOUR_ADMOB_BANNER_ID";
        admobinterID = "YOUR_ADMOB_INTERSTITIAL_ID";
        admobRewardID = "YOUR_ADMOB_REWARDED_ID";

        InitCurrentLauguage();
    }
    public static void InitCurrentLauguage()
    {
        // All three Chinese variants select Chinese text; every other system language falls back
        // to English.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified ||
            Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            isChinese = true;
        }
        else
        {
            isChinese = false;
        }

    }
    public static void InitGameData()
    {
        // Ads stay on until isShowAdKey exists. The stored value is never read, only whether the
        // key is present.
        isShowAd = !PlayerPrefs.HasKey(isShowAdKey);

        InitGameID();
        Debug.Log("appleID= " + AppId + "; admobbannerID = " + admobBannerID +
                  "; admobinterID = " + admobinterID + "; admobrewwardID = " + admobRewardID);


        // These statics are loaded after the language and IDs, and must be in place before any
        // panel reads them.
        currentDayIndex = GetCurrentDayIndex();

        moneyCount = GetMoneyCount();
        shangPinConfigData = ReadShangPinConfigData();
    }

    public static Dictionary<int, ShangPinData> ReadShangPinConfigData()
    {
        Dictionary<int, ShangPinData> configData = new Dictionary<int, ShangPinData>();

        TextAsset shangPinTextAsset = Resources.Load("ShangPinConfigData") as TextAsset;
        // Rows are split on CRLF only, so the asset must use Windows line endings. Each row,
        // including any blank one, must hold at least four comma-separated integers or the Parse
        // calls throw, and a repeated index makes Add throw. For example, the row 3,5000,10,500
        // becomes key 3 with jiaGe 5000, touZiHuiShouQi 10 and profitPerWeek 500.
        string[] lines = shangPinTextAsset.text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        foreach (string data in lines)
        {
            string[] dataStrs = data.Split(new string[] { CommonDefine.splitChar }, StringSplitOptions.None);
            int shangPinIndex = int.Parse(dataStrs[0]);
            long jiaGe = long.Parse(dataStrs[1]);
            long touZiHuiShouQi = long.Parse(dataStrs[2]);
            long profitPerWeek = long.Parse(dataStrs[3]);
            ShangPinData shangPinData = new ShangPinData(jiaGe, touZiHuiShouQi, profitPerWeek);

            configData.Add(shangPinIndex, shangPinData);
        }
        return configData;
    }
    /// <summary>
    /// Returns the first entry, in the dictionary's enumeration order, whose key is at least
    /// shangPinIndex. With keys enumerated as 5, 10, 20, index 7 gives entry 10 and index 25 gives
    /// null.
    /// </summary>
    public static ShangPinData GetShangPinConfigData(int shangPinIndex)
    {
        foreach ( KeyValuePair<int,ShangPinData> pair in shangPinConfigData)
        {
            if (shangPinIndex <= pair.Key)
            {
                return pair.Value;
            }
        }
        return null;
    }
    public static bool IsOpenAudio()
    {

        // A missing key counts as on, so a fresh install has audio enabled, and any stored value
        // other than 1 means off. IsOpenMusic and IsOpenVibrate follow the same rule.
        if (!PlayerPrefs.HasKey(AudioKey) || PlayerPrefs.GetInt(AudioKey) == 1)
            return true;
        else
            return false;

    }

    public static void SaveAudio(bool isOpen)
    {
        PlayerPrefs.SetInt(AudioKey, isOpen ? 1 : 0);
        PlayerPrefs.Save();
    }
    public static bool IsOpenMusic()
    {

        if (!PlayerPrefs.HasKey(MusicKey) || PlayerPrefs.GetInt(MusicKey) == 1)
            return true;
        else
            return false;
    }

    public static void SaveMusic(bool isOpen)
    {
        PlayerPrefs.SetInt(MusicKey, isOpen ? 1 : 0);
        PlayerPrefs.Save();
    }


    public static bool IsOpenVibrate()
    {

        if (!PlayerPrefs.HasKey(VibrateKey) || PlayerPrefs.GetInt(VibrateKey) == 1)
            return true;
        else
            return false;
    }

    public static void SaveVibrate(bool isOpen)
    {
        PlayerPrefs.SetInt(VibrateKey, isOpen ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static int GetBestSocre()
    {
        if (PlayerPrefs.HasKey(BestScoreKey))
        {
            return PlayerPrefs.GetInt(BestScoreKey);
        }
        return 0;
    }

    public static void SaveBestScore(int score)
    {
        // Only a strictly higher score is written; ties and lower scores leave the record
        // unchanged.
        if (score <= GetBestSocre())
            return;

        PlayerPrefs.SetInt(BestScoreKey, score);
        PlayerPrefs.Save();
    }

    public static int GetCurrentDayIndex()
    {
        if (PlayerPrefs.HasKey(CurrentDayIndexKey))
        {
            return PlayerPrefs.GetInt(CurrentDayIndexKey);
        }
        return 1;
    }

    public static void SaveCurrentDayIndex()
    {
        // Increments the shared field before saving, so callers see the new day at once.
        currentDayIndex++;
        PlayerPrefs.SetInt(CurrentDayIndexKey, currentDayIndex);
        PlayerPrefs.Save();
    }
    public static long GetMoneyCount()
    {
        // PlayerPrefs has no long setter, so the balance is stored as decimal text and parsed
        // back. A fresh install starts with 10000.
        if (PlayerPrefs.HasKey(MoneyCountKey))
        {
            return long.Parse(PlayerPrefs.GetString(MoneyCountKey));
        }
        return 10000;
    }

    public static void SaveMoneyCount()
    {
        PlayerPrefs.SetString(MoneyCountKey, moneyCount.ToString());
        PlayerPrefs.Save();
    }
    public static bool ShangPinNeedBuy(int index)
    {
        // Purchase state is the presence of a per-index key built by appending the index. For
        // example, index 4 checks BuyShangPinIndexKey14, and the stored 0 is never read.
        return !PlayerPrefs.HasKey(BuyShangPinIndexKey + index);
    }
    public static void SetBuyShangPinIndex(int index)
    {
        PlayerPrefs.SetInt(BuyShangPinIndexKey + index, 0);
        PlayerPrefs.Save();
    }
    // 是否获取了第几天的租金
    public static bool ZuJinNeedGet(int index)
    {
        // Uses the same presence scheme, keyed by day: day 10 checks ZuJinDayIndexKey110 and stays
        // pending until SaveGetZuJinIndex writes that key.
        return !PlayerPrefs.HasKey(ZuJinDayIndexKey + index);
    }
    public static void SaveGetZuJinIndex(int index)
    {
        PlayerPrefs.SetInt(ZuJinDayIndexKey + index, 0);
        PlayerPrefs.Save();
    }
    public static int GetGameCount()
    {
        if (PlayerPrefs.HasKey(GameCountKey))
        {
            return PlayerPrefs.GetInt(GameCountKey);
        }
        return 0;
    }

    public static void SaveGameCount()
    {
        // Read-modify-write of the launch counter; GameManager.Start calls it once per process.
        PlayerPrefs.SetInt(GameCountKey, GetGameCount() + 1);
        PlayerPrefs.Save();
    }
    public static void SaveHaoPing()
    {
        // Only the key's presence marks the rating as done, which IsHaoPing checks; the value 0 is
        // ignored.
        PlayerPrefs.SetInt(HaoPingKey, 0);
        PlayerPrefs.Save();
    }

    public static bool IsHaoPing()
    {
        return PlayerPrefs.HasKey(HaoPingKey);
    }
    //颜色数组
    public static Color GetColorIndex(int colorIndex)
    {

        // Indexes 0 to 7 map to fixed colours, with byte components divided by 255 to fit Unity's
        // 0–1 range. Any other index yields white.
        Color color = Color.white;
        if (colorIndex == 0)
        {
            color = new Color(251 / 255f, 190 / 255f, 110 / 255f, 1);
        }
        else if (colorIndex == 1)
        {
            color = new Color(43 / 255f, 156 / 255f, 215 / 255f, 1);
        }
        else if (colorIndex == 2)
        {
            color = new Color(138 / 255f, 196 / 255f, 76 / 255f, 1);
        }
        else if (colorIndex == 3)
        {
            color = new Color(65 / 255f, 139 / 255f, 202 / 255f, 1);
        }
        else if (colorIndex == 4)
        {
            color = new Color(91 / 255f, 192 / 255f, 222 / 255f, 1);
        }
        else if (colorIndex == 5)
        {
            color = new Color(93 / 255f, 183 / 255f, 93 / 255f, 1);
        }
        else if (colorIndex == 6)
        {
            color = Color.black;
        }
        else if (colorIndex == 7)
        {
            color = new Color(0.4f, 0.8f, 0.8f, 1);
        }
        return color;
    }

    public static string GetEnumDescription(Enum enumValue)
    {
        //获取枚举名称。
        string str = enumValue.ToString();

        //获取对应的枚举字段。
        FieldInfo field = enumValue.GetType().GetField(str);

        //返回指定类型自定义属性的自定义属性数组。
        object[] objs = field.GetCustomAttributes(typeof(DescriptionAttribute), false);

        // If the member has no DescriptionAttribute, the method falls back to the enum name. The
        // value must be a single named member, because GetField finds no field for the text of a
        // combined or undefined value.
        if (objs == null || objs.Length == 0)
        {
            return str;
        }
        return ((DescriptionAttribute)objs[0]).Description;
    }


    public static Vector3 GetCanvasPosition(Canvas canvas, Vector3 screenPosition)
    {
        Vector2 canvasPosition = Vector2.one;
        // Passing a null camera is the form used for Screen Space Overlay canvases. The local
        // Vector2 comes back as a Vector3 with z equal to 0.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform,
            screenPosition,
            null,
            out canvasPosition);
        return canvasPosition;
    }
    public static int RandomInt(int min, int max)
    {
        // Every call seeds a new generator from a fresh Guid's hash. Next excludes its upper
        // bound, so max + 1 makes max itself reachable; for example, RandomInt(1, 6) returns 1 to
        // 6.
        Random rnd = new Random(Guid.NewGuid().GetHashCode());
        return rnd.Next(min, max + 1);
    }

    public static bool RandomHit(float rate)
    {
        int randomRange = 1000000;
        // Draws 1 to 1000000 and hits when the draw is at most rate times that range. Rate 0.25
        // hits on 1..250000, about a quarter of draws; rate 0 never hits and rate 1 always does.
        if (RandomInt(1, randomRange) <= rate * randomRange)
        {
            return true;
        }

        return false;
    }

    public static int RandomHit(double[] rates)
    {
        int randomRange = 1000000;
        int value = RandomInt(1, randomRange);

        int randomStep = 0;

        // Walks the rates as cumulative bands. For {0.2, 0.5, 0.3}, draws 1..200000 give 0,
        // 200001..700000 give 1, and the rest give 2. If the rates sum to less than 1, a draw
        // beyond the last band falls through to 0.
        for (int i = 0; i < rates.Length; ++i)
        {
            if (value <= rates[i] * randomRange + randomStep)
            {
                return i;
            }

            randomStep += (int)(rates[i] * randomRange);
        }

        return 0;
    }

    public static int RandomWeightHit(int min, int max, float weight = 1.0f)
    {
        long totalWeight = 0;
        for (int i = min; i <= max; ++i)
        {
            totalWeight += (long)(Math.Pow(i, weight));
        }

        // Each value's weight i^weight is stored at the mirrored slot max - i, so RandomHit's
        // index k comes back as min + k, which is min + max - i, and smaller values get the larger
        // weights. Example with min 1, max 3, weight 1: the total is 6 and the rates are {3/6,
        // 2/6, 1/6}, so 1 comes out half the time and 3 a sixth of the time.
        double[] rates = new double[max - min + 1];
        for (int i = min; i <= max; ++i)
        {
            rates[max - i] = Math.Pow(i, weight) / totalWeight;
        }

        return RandomHit(rates) + min;
    }

    private static string XOR(string strSource, string key)
    {
        // The key is read as UTF-16 bytes and the text as bytes of the platform default encoding.
        // Key bytes repeat cyclically, so the key must be non-empty, and applying the XOR twice
        // with the same key restores the original bytes.
        byte[] keyArray = Encoding.Unicode.GetBytes(key);
        byte[] strSourceArray = Encoding.Default.GetBytes(strSource);
        for (int i = 0; i < strSourceArray.Length; i++)
        {
            strSourceArray[i] = (byte)(strSourceArray[i] ^ keyArray[i % keyArray.Length]);
        }

        return Encoding.Default.GetString(strSourceArray);
    }

    public static string EnCrypt(string strSource, string key)
    {
        string strXOR = XOR(strSource, key);
        byte[] strDestArray = Encoding.Default.GetBytes(strXOR);
        string strDest = string.Empty;
        foreach (var strChar in strDestArray)
        {
            // Each byte becomes exactly three decimal digits (7 becomes 007, 200 stays 200), so
            // the result is three times as long as the byte count.
            strDest += string.Format("{0:D3}", strChar);
        }

        return strDest;
    }
    public static string DeCrypt(string strDest, string key)
    {
        // Text that is not made of whole three-digit groups returns empty. A group above 255, or
        // one containing non-digits, makes Convert.ToByte throw.
        if (strDest.Length % 3 != 0)
        {
            return string.Empty;
        }

        int length = strDest.Length / 3;
        byte[] strDestArray = new byte[length];
        for (int i = 0; i < length; i++)
        {
            strDestArray[i] = Convert.ToByte(strDest.Substring(i * 3, 3));
        }

        string strXOR = Encoding.Default.GetString(strDestArray);

        return XOR(strXOR, key);
    }

    public static string MD5Code(string text)
    {
        MD5 md5 = new MD5CryptoServiceProvider();

        //把字符串放到byte数组中
        byte[] buffer = Encoding.UTF8.GetBytes(text);

        // BitConverter gives uppercase hex pairs joined by dashes; removing the dashes leaves 32
        // hex characters.
        return BitConverter.ToString(md5.ComputeHash(buffer)).Replace("-", "");
    }

    /// <summary>
    /// Shortens amounts with one truncated decimal: 123456 shows as 12.3W, 2500000 as 250W (no
    /// decimal from 1000000 up), and 350000000 as 3.5Y. From 10000000000 up only the integer part
    /// in Y is shown, and below 10000, including negatives, the plain number is returned.
    /// </summary>
    public static string NumberToString(long number)
    {
        String moneyString = number.ToString();
        if (number >= 100000000)
        {
            long integerPart = number / 100000000;
            long decimalPart = number % 100000000 / 10000000;
            if (number >= 10000000000)
            {
                moneyString = integerPart + "Y";
            }
            else
            {
                moneyString = integerPart + "." + decimalPart + "Y";
            }
        }
        else if (number >= 10000)
        {
            long integerPart = number / 10000;
            long decimalPart = number % 10000 / 1000;
            if (number >= 1000000)
            {
                moneyString = integerPart + "W";
            }
            else
            {
                moneyString = integerPart + "." + decimalPart + "W";
            }
        }

        return moneyString;
    }

    /// <summary>
    /// Amounts above 10^18 show a message over the game panel and are replaced by a fixed cap;
    /// smaller values return unchanged. GameManager.gameManagerInstace and its gamePanel must
    /// exist.
    /// </summary>
    public static long TryLong(long count)
    {
        if (count > 1000000000000000000)
        {
            if (isChinese)
            {
                GameManager.gameManagerInstace.ShowMessage("您的财富已经到达顶端，不会再增长了！", true, GameManager.gameManagerInstace.gamePanel.transform.position);
            }
            else
            {
                GameManager.gameManagerInstace.ShowMessage("Your wealth has reached the top, No more growth！", true, GameManager.gameManagerInstace.gamePanel.transform.position);
            }
            count = 4611686018427387903;
        }

        return count;
    }
    // 加载图片资源
    public static Sprite LoadSpriteIndex(int index)
    {
        // Loads Resources/TouZiSprites/<index>; Resources.Load returns null when no sprite sits at
        // that path.
        return Resources.Load<Sprite>("TouZiSprites/"+index);
    }
}
