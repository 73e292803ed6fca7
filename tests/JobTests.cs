/*
 * Plays the game through the scene's text commands and checks each feature end to end: launch,
 * staking, trading along the price pointer, day end, rewards, the store, rent, money effects,
 * saved progress, sound, the review prompt, ads, settings and screen adaptation. Every test but
 * the ad controller one calls Load, then reads the screen lines Play returns, CommonDefine's
 * static values and the log GameTest captures. The ad outcome chooses how a rewarded ad ends: 0
 * rewards, 1 is an unfinished view and 2 is no ad, as the asserted prompts show.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the design, played with the taps and waits a player would use.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void Launch_shows_day_one_and_the_new_balance()
    {
        Load();
        // A new save starts at 10000, which shows as 1.0W because amounts from five digits are cut
        // to one decimal of W (10^4).
        Sees(scene.Show(), "Day: Day 1", "StartLabel: Start", "Money: 1.0W");
        Assert.Equal(10000, CommonDefine.moneyCount);
        Assert.Equal(5, CommonDefine.shangPinConfigData.Count);
    }

    [Fact]
    public void Half_stake_and_the_pointer_crosses_in_16_seconds()
    {
        Load();
        Sees(Play("tap Start", "tap Half"), "Money: 5000", "Stock: 5000", "Prompt: -5000");
        // At 15.9 s the pointer's x is still short of 400; 0.1 s later it must sit at exactly 400,
        // so a run lasts 16 s.
        Play("wait 15.9");
        Assert.InRange(Computer.zhiZhen.transform.localPosition.x, -344f, 399.9f);
        Play("wait 0.1");
        Assert.Equal(400f, Computer.zhiZhen.transform.localPosition.x);
    }

    [Fact]
    public void All_in_after_a_rewarded_ad_and_the_failed_ads()
    {
        Load();
        Sees(Play("tap Start", "tap AllIn"), "Money: 0", "Stock: 1.0W", "Prompt: Invest all your money ");
        AndroidAdController.rewardOutcome = 1;
        // Reloading the same prefs file gives 1.0W again, so the first all-in was not saved;
        // outcome 1 then leaves the money untouched.
        Load();
        string screen = Play("tap Start", "tap AllIn");
        Sees(screen, "Money: 1.0W", "Prompt: Play is not completed, failed to get reward！");
        // Outcome 2 is read on the next tap without a reload; neither failed ad puts anything into
        // the stake.
        AndroidAdController.rewardOutcome = 2;
        Sees(Play("tap AllIn"), "Prompt: Failed to get advertisement！");
        Assert.Equal(0, Computer.touRuMoneyCount);
    }

    [Fact]
    public void Buy_and_sell_compound_along_the_pointer()
    {
        Load();
        // Green marks the usable button: Buy before a trade, Sell while holding.
        Sees(Play("tap Start", "tap Quarter"), "Buy: green", "Sell: grey");
        long value = 2500;
        for (int trade = 0; trade < 2; trade++)
        {
            float buyY = Computer.zhiZhen.transform.localPosition.y;
            Sees(Play("tap Buy", "wait 3"), "Buy: grey", "Sell: green");
            // A pointer rise of 515 units is a 40% gain: a 128.75 rise gives 0.1, turning 2500
            // into (long)(1.1 * 2500) = 2750, and the second trade compounds from there.
            float gain = (Computer.zhiZhen.transform.localPosition.y - buyY) / 515 * 0.4f;
            value = (long)((1 + gain) * value);
            // (int) cuts the percentage toward zero, so a gain of -0.057 shows as -5%.
            Sees(Play("tap Sell"), "Buy: green", "Sell: grey", "Prompt: " + (int)(gain * 100) + "%", "Stock: " + value);
        }
        Assert.Equal(value, Computer.currentGuPiaoMoney);
    }

    [Fact]
    public void Day_end_sells_settles_saves_and_shows_the_result()
    {
        Load();
        // The 17 s wait after Buy runs past the 16 s day, so the open position is sold at the day
        // end and the prompt shows its percentage, signed only when negative.
        string screen = Play("wait 5", "tap Start", "tap Quarter", "tap Buy", "wait 17");
        long value = Computer.currentGuPiaoMoney;
        Assert.Matches(new Regex("^Prompt: -?[0-9]+%$", RegexOptions.Multiline), screen);
        // The 7500 not staked stays as money and the sold position is added back: a position worth
        // 2600 gives 10100.
        Assert.Equal(7500 + value, CommonDefine.moneyCount);
        Assert.Equal(CommonDefine.moneyCount, CommonDefine.GetMoneyCount());
        Assert.Equal(2, CommonDefine.GetCurrentDayIndex());
        // Profit is the final value minus the 2500 stake; the background is green unless the value
        // fell below the stake.
        Sees(screen, "OverDay: Day 1", "Stake: ¥ 2500", "Profit: ¥ " + CommonDefine.NumberToString(value - 2500),
            "Total: ¥ " + CommonDefine.NumberToString(CommonDefine.moneyCount),
            value >= 2500 ? "DayBg: green" : "DayBg: yellow");
        // The first day end logs one interstitial; a second day played straight after must add
        // none.
        Assert.Single(Regex.Matches(log.ToString(), "Ad: interstitial"));
        Play("tap Home", "tap Start", "tap Quarter", "wait 17");
        Assert.Single(Regex.Matches(log.ToString(), "Ad: interstitial"));
    }

    [Fact]
    public void Game_over_reward_once_then_home_to_the_next_day()
    {
        Load();
        Play("tap Start", "tap Quarter", "wait 17");
        // Without a Buy the day ends at 7500 + 2500 = 10000; the reward adds the 2500 stake for
        // 12500, shown cut to 1.2W and saved as the string 12500.
        Sees(Play("tap Reward"), "Money: 1.2W", "Prompt: unlock the level 2");
        Assert.Equal("12500", PlayerPrefs.GetString(CommonDefine.MoneyCountKey));
        // Play returns this message when the tapped button is hidden, so the reward is claimed
        // once per game over.
        Assert.Equal("Reward is not on screen", Play("tap Reward"));
        Sees(Play("tap Home"), "Day: Day 2", "StartLabel: Start");
        // A stake past the int range is paid back whole.
        CommonDefine.moneyCount = 10000000000;
        // A quarter of 10^10 is 2.5 * 10^9, past int's 2147483647; 7.5 * 10^9 kept, 2.5 * 10^9
        // sold and 2.5 * 10^9 reward make 1.25 * 10^10, shown as 125Y.
        Sees(Play("tap Start", "tap Quarter", "wait 17", "tap Reward"), "Money: 125Y");
        Assert.Equal(12500000000, CommonDefine.moneyCount);
    }

    [Fact]
    public void Store_shows_items_and_the_purchase_panel()
    {
        Load();
        // Unowned items show black and turn white once bought.
        Sees(Play("tap Store"), "1: black", "Warning1: white", "5: black");
        // Item 2 costs 20000 and rents 800 a week, so payback is 20000 / 800 = 25 weeks; 30% off
        // is 14000, shown as 1.4W.
        Sees(Play("tap 2"), "Price: Price：2.0W", "Payback: Payback period：25 week", "WeeklyRent: Get rent：800/week",
            "FullPriceLabel: Full price purchase", "OffPriceLabel: ¥1.4W", "OffLabel: 30% off");
        Assert.DoesNotContain("Price: Price：2.0W", Play("tap Close").Split('\n'));
        string screen = Play("tap Return");
        Assert.DoesNotContain("1: black", screen.Split('\n'));
        Sees(screen, "StartLabel: Start");
    }

    [Fact]
    public void Buy_at_full_price_or_after_an_ad_at_30_percent_off()
    {
        Load();
        Sees(Play("tap Store", "tap 2", "tap FullPrice"), "Prompt: Not enough money！", "Price: Price：2.0W");
        // Item 1 leaves 2000 of the 10000, so it costs 8000.
        Sees(Play("tap 1", "tap FullPrice"), "Money: 2000", "1: white");
        Assert.False(CommonDefine.ShangPinNeedBuy(1));
        Load();
        // After a reload the 2000 balance is still there and 14000 is too much, so item 2 stays
        // black.
        Sees(Play("tap Store", "tap 2", "tap OffPrice"), "Prompt: Not enough money！", "2: black");
        Assert.Equal(2000, CommonDefine.moneyCount);
        Load();
        CommonDefine.moneyCount = 20000;
        Sees(Play("tap Store", "tap 2", "tap OffPrice"), "Money: 6000", "2: white", "Prompt: Successful purchase ");
        Assert.False(CommonDefine.ShangPinNeedBuy(2));
        // A 70% price past the int range is charged whole.
        CommonDefine.shangPinConfigData[5].jiaGe = 5000000000;
        CommonDefine.moneyCount = 10000000000;
        // 70% of 5 * 10^9 is 3.5 * 10^9, past int range; 10^10 minus that is 6.5 * 10^9, shown as
        // 65.0Y.
        Sees(Play("tap 5", "tap OffPrice"), "Money: 65.0Y");
        Assert.Equal(6500000000, CommonDefine.moneyCount);
    }

    [Fact]
    public void Rent_on_the_fifth_day_once()
    {
        Load();
        Play("tap Store", "tap 1", "tap FullPrice", "tap Return");
        // Four played days, each ended with Home, move the game from day 1 to day 5, where item
        // 1's weekly 400 is due.
        for (int day = 1; day < 5; day++)
        {
            Play("tap Start", "tap Quarter", "wait 17", "tap Home");
        }
        Sees(scene.Show(), "Day: Day 5", "Owned: Owned fixed assets：1", "Estimate: Estimated rent：¥400", "Rent: Actual rent：¥400");
        Scrollbar bar = Game.gamePanel.shouZuPanel.bar;
        string screen = Play("wait 1");
        Assert.NotEqual(0.5f, bar.value);
        // The bar's 0..1 value scales rent from 50% to 150%: 0.75 gives (0.75 + 0.5) * 400 = 500.
        long rent = (long)((bar.value + 0.5f) * 400);
        Sees(screen, "Rent: Actual rent：¥" + rent);
        long money = CommonDefine.moneyCount;
        // The first OK collects the rent and hides the button, so the second finds it gone and
        // rent is paid once.
        Assert.Equal("OK is not on screen", Play("tap OK", "tap OK"));
        Assert.Equal(money + rent, CommonDefine.moneyCount);
        // The panel stays away after a wait, a store visit and a reload, and the collected rent
        // survives the reload.
        Assert.DoesNotContain("Estimate: Estimated rent：¥400", Play("wait 2").Split('\n'));
        Assert.DoesNotContain("Estimate: Estimated rent：¥400", Play("tap Store", "tap Return").Split('\n'));
        Load();
        Assert.DoesNotContain("Estimate: Estimated rent：¥400", scene.Show().Split('\n'));
        Assert.Equal(money + rent, CommonDefine.moneyCount);
        // A rent past the int range is collected whole.
        CommonDefine.shangPinConfigData[1].profitPerWeek = 5000000000;
        // The panel is reopened directly with item 1's rent at 5 * 10^9; a bar value of 0.8 would
        // add 1.3 * 5 * 10^9 = 6.5 * 10^9.
        Game.gamePanel.shouZuPanel.ShowShouZuPanel();
        Play("wait 1", "tap OK");
        Assert.Equal(money + rent + (long)((Game.gamePanel.shouZuPanel.bar.value + 0.5f) * 5000000000), CommonDefine.moneyCount);
    }

    [Fact]
    public void Money_changes_show_a_prompt_and_an_effect_and_the_cap_a_message()
    {
        Load();
        Sees(Play("tap Start", "tap Quarter"), "Prompt: -2500");
        Play("wait 0.1");
        Assert.Contains("Effect: UseMoney", log.ToString());
        Sees(Play("wait 17", "tap Reward"), "Prompt: +2500");
        Play("wait 0.1");
        Assert.Contains("Effect: GetMoney", log.ToString());
        // 10^18 + 1 comes back as 4611686018427387903, long.MaxValue / 2, and raises the
        // top-of-wealth prompt; 10^18 comes back unchanged.
        Assert.Equal(4611686018427387903, CommonDefine.TryLong(1000000000000000001));
        Sees(scene.Show(), "Prompt: Your wealth has reached the top, No more growth！");
        Assert.Equal(1000000000000000000, CommonDefine.TryLong(1000000000000000000));
    }

    [Fact]
    public void Progress_is_kept_between_runs()
    {
        Load();
        Play("tap Store", "tap 1", "tap FullPrice", "tap Return", "tap Start", "tap Quarter", "wait 17");
        long money = CommonDefine.moneyCount;
        Load();
        // After the reload the day, balance and ownership come from the prefs file, and the game
        // count reads 2.
        Sees(Play("tap Store"), "Day: Day 2", "Money: " + CommonDefine.NumberToString(money), "1: white", "2: black");
        Assert.Equal(money, CommonDefine.moneyCount);
        Assert.Equal(2, CommonDefine.GetGameCount());
    }

    [Fact]
    public void Buttons_sound_unless_audio_is_off()
    {
        Load();
        Play("tap Rank");
        Assert.Contains("Sound: button", log.ToString());
        Game.audioManager.isAudioOn = false;
        // Clearing the captured log leaves only the second tap's output to check.
        log.GetStringBuilder().Clear();
        Play("tap Rank");
        Assert.DoesNotContain("Sound:", log.ToString());
    }

    [Fact]
    public void Review_prompt_on_the_tenth_game_until_rated()
    {
        Load();
        // The counter names the game each SaveGameCount call stands for, 2 to 9; no rating request
        // is expected there, one after the next Load as the tenth game.
        for (int game = 2; game <= 9; game++)
        {
            CommonDefine.SaveGameCount();
        }
        Game.DoGameover();
        Assert.DoesNotContain("Rating:", log.ToString());
        Load();
        Game.DoGameover();
        Assert.Contains("Rating:", log.ToString());
        Assert.True(CommonDefine.IsHaoPing());
    }

    [Fact]
    public void Ad_controller_keeps_one_banner_and_refuses_repeats()
    {
        AdController ads = new AdController();
        // Only the first banner and first interstitial are initialised, whatever SDK the repeat
        // names; each repeat logs one error, two in all.
        ads.InitAd(enSDKType.CSJ, enAdType.Banner, "app", "banner1");
        ads.InitAd(enSDKType.Admob, enAdType.Banner, "app", "banner2");
        ads.InitAd(enSDKType.CSJ, enAdType.Interstitial, "app", "inter1");
        ads.InitAd(enSDKType.CSJ, enAdType.Interstitial, "app", "inter2");
        ads.ShowInterstitialAd();
        ads.ShowFullScreenAd();
        ads.StopBanner();
        bool idfa = false;
        // The IDFA callback must have run by the time RequestIDFA returns.
        ads.RequestIDFA(() => idfa = true);
        string text = log.ToString();
        Assert.Contains("Ad: init CSJ Banner banner1", text);
        Assert.Contains("Ad: init CSJ Interstitial inter1", text);
        Assert.DoesNotContain("banner2", text);
        Assert.DoesNotContain("inter2", text);
        Assert.Equal(2, text.Split('\n').Count(l => l.StartsWith("Error:")));
        Assert.Contains("Ad: interstitial", text);
        Assert.Contains("Ad: full screen", text);
        Assert.Contains("Ad: banner stopped", text);
        Assert.True(idfa);
    }

    [Fact]
    public void Settings_default_on_and_best_score_only_higher()
    {
        Load();
        Assert.True(CommonDefine.IsOpenAudio() && CommonDefine.IsOpenMusic() && CommonDefine.IsOpenVibrate());
        CommonDefine.SaveAudio(false);
        CommonDefine.SaveMusic(false);
        CommonDefine.SaveVibrate(false);
        Assert.False(CommonDefine.IsOpenAudio() || CommonDefine.IsOpenMusic() || CommonDefine.IsOpenVibrate());
        CommonDefine.SaveBestScore(50);
        CommonDefine.SaveBestScore(40);
        Assert.Equal(50, CommonDefine.GetBestSocre());
    }

    [Fact]
    public void Start_panel_and_ui_adaptation()
    {
        Load();
        Game.gameoverPanel.gameObject.SetActive(true);
        Game.startPanel.ShowStartPanel();
        Assert.False(Game.gamePanel.gameObject.activeSelf || Game.gameoverPanel.gameObject.activeSelf);
        // At 1080x2340, taller than 1080x1920, the scaler matches width (0); the expected 73.125
        // equals 60 * 2340 / 1920.
        Screen.height = 2340;
        Game.UIAdaptation();
        Assert.Equal(0, Game.canvasScaler.matchWidthOrHeight);
        Assert.Equal(2340, Game.screenHeight);
        Assert.Equal(73.125f, Camera.main.fieldOfView, 3);
        Assert.Equal(-3460, Game.storePanel.contentRectTransform.offsetMin.x);
        Assert.Equal(2830, Game.storePanel.contentRectTransform.offsetMax.y);
        // At 1080x1440, shorter than 1080x1920, it matches height (1).
        Screen.height = 1440;
        Game.UIAdaptation();
        Assert.Equal(1, Game.canvasScaler.matchWidthOrHeight);
        Assert.Equal(1440, Game.screenWidth);
    }
}
