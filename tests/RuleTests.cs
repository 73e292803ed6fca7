/*
 * Checks the helpers and branches the job tests rely on, mostly CommonDefine's static methods:
 * number formatting, the goods table and its lookup, random draws, string encryption, colours,
 * enum descriptions, MD5, canvas positions, rewarded-ad routing, failed ads, game-over titles and
 * the one-position trading rule. Tests that need a running game call Load first; the helper and ad
 * routing tests run without one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// One member carries a Description attribute and one does not, so GetEnumDescription is
    /// checked on both branches.
    /// </summary>
    enum Sample
    {
        [Description("described")]
        Described,
        Plain
    }

    [Fact]
    public void NumberToString_truncates_at_its_bounds()
    {
        Assert.Equal("9999", CommonDefine.NumberToString(9999));
        // Amounts are cut, not rounded: 19999 is 1.9W, 10^6 is 100W, 10^8 starts Y and 10^10 is
        // 100Y; a negative like -50000 is written in full.
        Assert.Equal("1.9W", CommonDefine.NumberToString(19999));
        Assert.Equal("100W", CommonDefine.NumberToString(1000000));
        Assert.Equal("1.0Y", CommonDefine.NumberToString(100000000));
        Assert.Equal("100Y", CommonDefine.NumberToString(10000000000));
        Assert.Equal("-50000", CommonDefine.NumberToString(-50000));
    }

    [Fact]
    public void Goods_config_ships_parsed_and_looks_up_by_tier()
    {
        Load();
        Dictionary<int, ShangPinData> shipped = CommonDefine.ReadShangPinConfigData();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, shipped.Keys);
        // For each shipped item payback is price divided by weekly rent, as 20000 / 800 = 25 for
        // item 2.
        Assert.All(shipped.Values, d => Assert.Equal(d.jiaGe / d.profitPerWeek, d.touZiHuiShouQi));
        Assert.True(shipped[1].jiaGe < 10000 && shipped[2].jiaGe > shipped[1].jiaGe);
        ShangPinData five = new ShangPinData(1, 1, 1), ten = new ShangPinData(2, 2, 2), twenty = new ShangPinData(3, 3, 3);
        // This replaces the static table; the lookup is expected to give the smallest key not
        // below the tier, so 7 finds 10 and 21, past every key, gives null.
        CommonDefine.shangPinConfigData = new Dictionary<int, ShangPinData> { { 5, five }, { 10, ten }, { 20, twenty } };
        Assert.Same(five, CommonDefine.GetShangPinConfigData(5));
        Assert.Same(ten, CommonDefine.GetShangPinConfigData(7));
        Assert.Same(twenty, CommonDefine.GetShangPinConfigData(20));
        Assert.Null(CommonDefine.GetShangPinConfigData(21));
    }

    [Fact]
    public void Random_helpers_keep_their_ranges()
    {
        int[] draws = Enumerable.Range(0, 3000).Select(i => CommonDefine.RandomWeightHit(1, 3)).ToArray();
        Assert.All(draws, d => Assert.InRange(d, 1, 3));
        // Draws stay within 1..3 inclusive and lean low: over 3000 draws 1 must outnumber 3.
        Assert.True(draws.Count(d => d == 1) > draws.Count(d => d == 3));
        int[] ints = Enumerable.Range(0, 300).Select(i => CommonDefine.RandomInt(1, 3)).ToArray();
        // The upper bound is inclusive; 300 draws must hit each of 1, 2 and 3.
        Assert.Equal(new[] { 1, 2, 3 }, ints.Distinct().OrderBy(i => i));
        Assert.DoesNotContain(Enumerable.Range(0, 1000), i => CommonDefine.RandomHit(0f) || !CommonDefine.RandomHit(1f));
        // The array overload returns an index into its argument, 0 or 1 here.
        Assert.All(Enumerable.Range(0, 300), i => Assert.InRange(CommonDefine.RandomHit(new[] { 0.2, 0.5 }), 0, 1));
    }

    [Fact]
    public void EnCrypt_round_trips_and_a_wrong_length_decrypts_empty()
    {
        string code = CommonDefine.EnCrypt("money=10000", "key");
        Assert.Equal(33, code.Length);
        Assert.Equal("money=10000", CommonDefine.DeCrypt(code, "key"));
        // One extra character makes the length invalid, and DeCrypt returns an empty string rather
        // than throwing.
        Assert.Equal("", CommonDefine.DeCrypt(code + "1", "key"));
    }

    [Fact]
    public void Colours_descriptions_md5_and_canvas_position()
    {
        Assert.Equal(new Color(251 / 255f, 190 / 255f, 110 / 255f), CommonDefine.GetColorIndex(0));
        Assert.Equal(Color.black, CommonDefine.GetColorIndex(6));
        Assert.Equal(Color.white, CommonDefine.GetColorIndex(8));
        Assert.Equal("described", CommonDefine.GetEnumDescription(Sample.Described));
        Assert.Equal("Plain", CommonDefine.GetEnumDescription(Sample.Plain));
        // The digest is uppercase hexadecimal; this is the standard MD5 of abc.
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", CommonDefine.MD5Code("abc"));
        Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
        canvas.transform.localPosition = new Vector3(100, 50, 0);
        // The result is the point minus the canvas's local position: (300, 200, 0) - (100, 50, 0)
        // = (200, 150, 0).
        Assert.True(new Vector3(200, 150, 0) == CommonDefine.GetCanvasPosition(canvas, new Vector3(300, 200, 0)));
    }

    [Fact]
    public void Rewarded_ads_route_each_outcome_with_its_events_and_the_admob_fallback()
    {
        AdController ads = new AdController();
        string calls = "";
        AdCallBack reward = () => calls += "R", notFinished = () => calls += "N", noAd = () => calls += "X";
        for (int outcome = 0; outcome < 3; outcome++)
        {
            AndroidAdController.rewardOutcome = outcome;
            ads.ShowRewardBasedVideoAd(reward, notFinished, noAd);
        }
        ads.InitAd(enSDKType.Admob, enAdType.Interstitial, "app", "inter");
        // DoNoAdmobRewardVedioAd takes no callbacks, so it answers through those of the last
        // ShowRewardBasedVideoAd: X with only an Admob interstitial, R once a Full ad exists.
        ads.DoNoAdmobRewardVedioAd();
        ads.InitAd(enSDKType.Admob, enAdType.Full, "app", "full");
        ads.DoNoAdmobRewardVedioAd();
        Assert.Equal("RNXXR", calls);
        string[] lines = log.ToString().Split('\n');
        // Each of the three shows logs one request event; the other two events appear twice each
        // across the five answers.
        Assert.Equal(3, lines.Count(l => l == "Analytics: event QingQiuGuangGao"));
        Assert.Equal(2, lines.Count(l => l == "Analytics: event WanChengGuanKan"));
        Assert.Equal(2, lines.Count(l => l == "Analytics: event WuGuangGao"));
    }

    [Fact]
    public void Failed_ads_buy_nothing_and_pay_no_reward()
    {
        Load();
        // The outcome is read when the ad is shown, so setting it after Load still applies.
        AndroidAdController.rewardOutcome = 1;
        Sees(Play("tap Store", "tap 1", "tap OffPrice"), "Prompt: Play is not completed, failed to get reward！", "1: black");
        AndroidAdController.rewardOutcome = 2;
        Sees(Play("tap OffPrice"), "Prompt: Failed to get advertisement！");
        Assert.True(CommonDefine.ShangPinNeedBuy(1));
        // A failed reward leaves the button offering the 2500 stake, and money stays at the 10000
        // of a day without trades.
        Sees(Play("tap Return", "tap Start", "tap Quarter", "wait 17", "tap Reward"), "Prompt: Failed to get advertisement！", "RewardLabel: Gain¥ 2500");
        AndroidAdController.rewardOutcome = 1;
        Sees(Play("tap Reward"), "Prompt: Play is not completed, failed to get reward！", "Money: 1.0W");
        Assert.Equal(10000, CommonDefine.moneyCount);
    }

    [Fact]
    public void Game_over_titles_follow_the_result()
    {
        Load();
        Game.isWin = false;
        Game.gameoverPanel.ShowGameoverPanel();
        // A loss shows the clown title on yellow; a win with 10^8 money shows the billionaire
        // title on green.
        Sees(scene.Show(), "Title: The clown turned out to be me", "DayBg: yellow");
        Game.isWin = true;
        CommonDefine.moneyCount = 100000000;
        Game.gameoverPanel.ShowGameoverPanel();
        Sees(scene.Show(), "Title: I'm a billionaire！", "DayBg: green");
    }

    [Fact]
    public void One_position_at_a_time()
    {
        Load();
        // Selling with no open position changes nothing.
        Sees(Play("tap Start", "tap Quarter", "tap Sell"), "Stock: 2500", "Gain: 0%");
        float buyY = Computer.zhiZhen.transform.localPosition.y;
        // The second Buy is ignored while holding, so the gain is measured from the first Buy's
        // height.
        Play("tap Buy", "wait 1", "tap Buy", "wait 1");
        float gain = (Computer.zhiZhen.transform.localPosition.y - buyY) / 515 * 0.4f;
        Sees(Play("tap Sell"), "Stock: " + (long)((1 + gain) * 2500));
    }
}
