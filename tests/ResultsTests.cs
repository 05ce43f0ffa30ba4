/*
 * Exercises the results scene GameOver, which Open loads after seeding the death count. Round
 * results and task state are written to the save first through PlayerAccountDB, TaskFinishDB and
 * PlayerPrefs, and the scene reads them on load. Rewards drip into the balances over a few
 * seconds, so tests run engine time before they check coins. Ads play for FyberUIManger.AdLength
 * seconds, and ad shows are counted from the lines printed to the console. Times show as minutes,
 * seconds and milliseconds, and the task countdown shows hours, minutes and seconds of a
 * ten-minute cooldown.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests : GameTest
{
    static bool On(string name) { return Obj(name).activeSelf; }
    /// <summary>
    /// Counts the interstitial lines: n lines split the text into n + 1 parts. Printed keeps
    /// growing through a test, so the count covers every scene the test opened.
    /// </summary>
    static int Ads(string said) { return said.Split("ads: interstitial shown").Length - 1; }

    // One death so far, so no forced ad unless a test sets the count.
    static void Open(int deaths = 1)
    {
        // Writes the death count straight into the save before the scene reads it on load.
        PlayerPrefs.SetInt(PlayerAccountDB.PlayerDieCountKey, deaths);
        Load("GameOver");
    }

    static void FinishedAgo(double seconds)
    {
        // Stores the task finish moment as local-time ticks in text form, the given number of
        // seconds in the past.
        PlayerPrefs.SetString(PlayerTimeCtrl.TaskFinishTimeKey, DateTime.Now.AddSeconds(-seconds).Ticks.ToString());
    }

    /// <summary>
    /// Sets up task 4 as finished with its 10-coin award still to claim and a cooldown that has
    /// just begun.
    /// </summary>
    static void Claimable()
    {
        PlayerAccountDB.SetTaskId(4);
        PlayerAccountDB.SetCurrentTaskFinish(1);
        PlayerAccountDB.SetAGetAward(1);
        PlayerAccountDB.SetCurrentTaskAwardCoin(10);
        FinishedAgo(0);
    }

    [Fact]
    public void NewBestShowsTimesCoinsRecordCardAndReportsTheScore()
    {
        // 83456 ms beats the 50000 best, so both time texts read 01:23:456, the record card and
        // share button show, the best is saved and 83 whole seconds are reported.
        PlayerAccountDB.SetBestLongTime(50000);
        PlayerAccountDB.SetCurrentLongTime(83456);
        PlayerAccountDB.AddCoin(7);
        PlayerAccountDB.AddSpecail(3);
        Open();
        Assert.Equal(new[] { "01:23:456", "01:23:456", "7", "3" }, new[] { "BestText", "CurrentTimeText", "CoinText", "SpecailCoinText" }.Select(TextOf));
        Assert.True(On("NewTimeLong") && On("ShareObject"));
        Assert.Equal(83456, PlayerAccountDB.BestLongTime);
        Assert.Contains("leaderboard: score 83 reported", Printed.ToString());
    }

    [Fact]
    public void TimeAndCountdownTexts()
    {
        PlayerAccountDB.SetBestLongTime(605005);
        PlayerAccountDB.SetCurrentLongTime(9087);
        // With a 600 s cooldown, 95.5 s ago leaves 504.5 s, shown as 00:08:25, and 595.5 s ago
        // leaves 4.5 s, shown as 00:00:05, so part seconds round up; past the end the text stays
        // at zeros.
        foreach (var (ago, text) in new[] { (95.5, "00:08:25"), (595.5, "00:00:05"), (601, "00:00:00") })
        {
            FinishedAgo(ago);
            Open();
            Assert.Equal(text, TextOf("DaoJiShiText"));
        }
        // 605005 ms reads 10:05:005 and 9087 ms reads 00:09:087; the current time is below the
        // best, so there is no record card or share button and the best is kept.
        Assert.Equal(new[] { "10:05:005", "00:09:087" }, new[] { TextOf("BestText"), TextOf("CurrentTimeText") });
        Assert.False(On("NewTimeLong") || On("ShareObject"));
        Assert.Equal(new[] { 605005, 1, 1 }, new[] { PlayerAccountDB.BestLongTime, PlayerAccountDB.TaskCannEW, PlayerAccountDB.CurrentTaskFinish });
    }

    [Fact]
    public void LaterEscapePaysThirtySpecialCoinsAndLaterPayoutsAreCoins()
    {
        // The escape flag with a win count of 2 pays 30 special coins instead of the fish, so 45
        // drips up to 75 within 4 s. Claiming then adds the 10-coin task award, and the coin ad
        // adds 5 to 10 more, leaving 15 to 20.
        PlayerAccountDB.SetGameWinOrLose(1);
        PlayerAccountDB.AddWinCount(2);
        PlayerAccountDB.AddSpecail(45);
        Claimable();
        Open();
        Assert.True(On("TaoShengJiangliKuang") && On("AwardSpecailCoinObj"));
        Assert.False(On("AwardFishObj"));
        Engine.Run(4);
        Assert.Equal(75, PlayerAccountDB.SpecailCoin);
        Assert.Equal("75", TextOf("SpecailCoinText"));
        Host.Click("GetAwargObj");
        Engine.Run(2.5f);
        Assert.Equal((10, 75), (PlayerAccountDB.CoinCount, PlayerAccountDB.SpecailCoin));
        Host.Click("LookAdAddCoinObj");
        Engine.Run(FyberUIManger.AdLength + 2);
        Assert.InRange(PlayerAccountDB.CoinCount, 15, 20);
        // The coin ad and the claim come while the 30 still drip: those left are credited, the coins drip in as coins.
        int coins = PlayerAccountDB.CoinCount;
        // The escape flag is still set, so this opening pays another 30 special coins, 75 + 30 =
        // 105, and the coins grow by the award plus the ad.
        Claimable();
        Open();
        Host.Click("LookAdAddCoinObj");
        Engine.Run(FyberUIManger.AdLength + 0.2f);
        Host.Click("GetAwargObj");
        Engine.Run(3);
        Assert.Equal(105, PlayerAccountDB.SpecailCoin);
        Assert.InRange(PlayerAccountDB.CoinCount, coins + 15, coins + 20);
    }

    [Fact]
    public void FirstEscapeShowsTheFishAwardAndALossPlaysTheLoseSound()
    {
        // A win count of 1 means the first escape, which shows the fish award and pays no special
        // coins.
        PlayerAccountDB.SetGameWinOrLose(1);
        PlayerAccountDB.AddWinCount(1);
        Open();
        Assert.True(On("TaoShengJiangliKuang") && On("AwardFishObj"));
        Assert.False(On("AwardSpecailCoinObj"));
        Assert.Equal(0, PlayerAccountDB.SpecailCoin);
        Assert.Contains("sound: BianShouOrWin", Printed.ToString());
        // Setting the flag to 0 turns the same scene into a loss: no award box and the lose sound.
        PlayerAccountDB.SetGameWinOrLose(0);
        Open();
        Assert.False(On("TaoShengJiangliKuang"));
        Assert.Contains("sound: BianPangOrLose", Printed.ToString());
    }

    [Fact]
    public void TaskPanelShowsClaimableAndTheCountdown()
    {
        // Right after finishing, the countdown shows the full 00:10:00 and only the claim button
        // and task text are on.
        Claimable();
        Open();
        Assert.True(On("GetAwargObj") && On("TaskTextObj"));
        Assert.False(On("JingDuObj") || On("LoseObj") || On("GotAwardObj") || On("DoubleAwardObj"));
        Assert.Equal("Collect 3 coins in one round", TextOf("TaskText"));
        Assert.Equal("00:10:00", TextOf("DaoJiShiText"));
    }

    [Fact]
    public void TaskPanelShowsProgressClaimedOrLost()
    {
        string[] panels = { "JingDuObj", "GetAwargObj", "LoseObj", "GotAwardObj" };
        // Each case must show exactly one of the four panels, and the task text shows unless the
        // award was already taken. The last case, unfinished task 7, shows progress as the stored
        // count 4 over its goal of 10.
        PlayerAccountDB.SetCurrentTaskFinishCount(4);
        foreach (var (id, finished, shown) in new[] { (4, 1, "GotAwardObj"), (4, 0, "LoseObj"), (7, 0, "JingDuObj") })
        {
            PlayerAccountDB.SetTaskId(id);
            PlayerAccountDB.SetCurrentTaskFinish(finished);
            Open();
            Assert.Equal(new[] { shown }, panels.Where(On));
            Assert.Equal(shown != "GotAwardObj", On("TaskTextObj"));
        }
        Assert.Equal("4/10", TextOf("JingDuText"));
    }

    [Fact]
    public void ClaimedRewardDripsInAndAnAdDoublesIt()
    {
        // Claiming clears the pending award at once and offers the double. Coins arrive gradually,
        // 3 to 5 after 1.2 s and all 10 by 2.5 s; the double ad counts as one ad and brings the
        // total to 20.
        Claimable();
        Open();
        Host.Click("GetAwargObj");
        Assert.Equal(0, PlayerAccountDB.AGetAward);
        Assert.True(On("DoubleAwardObj"));
        Engine.Run(1.2f);
        Assert.InRange(PlayerAccountDB.CoinCount, 3, 5);
        Engine.Run(1.3f);
        Assert.Equal("10", TextOf("CoinText"));
        Host.Click("DoubleAwardObj");
        Engine.Run(FyberUIManger.AdLength);
        Assert.True(On("GotAwardObj"));
        Assert.False(On("DoubleAwardObj"));
        Assert.Equal(1, TaskFinishDB.GetLookAdCount);
        Engine.Run(2.5f);
        Assert.Equal(20, PlayerAccountDB.CoinCount);
    }

    [Fact]
    public void AdForCoinsAndAForcedAdEveryFourthDeath()
    {
        // The coin ad button stays on while the ad plays and goes away once it ends; the ad pays 5
        // to 10 coins.
        Open();
        Host.Click("LookAdAddCoinObj");
        Assert.True(On("LookAdAddCoinObj"));
        Engine.Run(FyberUIManger.AdLength);
        Assert.False(On("LookAdAddCoinObj"));
        Engine.Run(2);
        Assert.InRange(PlayerAccountDB.CoinCount, 5, 10);
        Assert.Equal(1, TaskFinishDB.GetLookAdCount);
        // A death count of 4 forces an interstitial, so the running count reaches 2 with the
        // earlier coin ad; at 5 no further ad is shown.
        Open(4);
        Assert.Equal(2, Ads(Printed.ToString()));
        Engine.Run(FyberUIManger.AdLength);
        Assert.Equal(2, TaskFinishDB.GetLookAdCount);
        Open(5);
        Assert.Equal(2, Ads(Printed.ToString()));
    }

    [Fact]
    public void ShareTextFollowsTheLanguage()
    {
        // 45678 ms is shared as 45s and 50000 ms as 50s; setting language 1 switches to the
        // Chinese title and text.
        PlayerAccountDB.SetCurrentLongTime(45678);
        Open();
        Host.Click("ShareObject");
        Assert.Contains("share: RunningFish: I have survived more than 45s in <Running Fish>", Printed.ToString());
        PlayerAccountDB.SetSettingLaunguage(1);
        PlayerAccountDB.SetCurrentLongTime(50000);
        Open();
        Host.Click("ShareObject");
        Assert.Contains("share: 海底逃亡: 我在《海底逃亡》中走位风骚，成功躲开重重危机，生存时间超过了50s", Printed.ToString());
    }

    [Fact]
    public void ButtonsLeadToRankListMenuShopAndAnotherRound()
    {
        foreach (var (button, scene) in new[] { ("MainMenuBtn", "Level_01"), ("FishBoxBtn", "Level_Shop"), ("OneMoreBtn", "MainScene") })
        {
            Open();
            Host.Click(button);
            Assert.Equal(scene, Scene);
        }
        // With one death no ad is forced on load, so the single ad counted comes from
        // LookAdOneMoreBtn.
        Open();
        Host.Click("m_PaiHangBang");
        Host.Click("LookAdOneMoreBtn");
        Assert.Contains("leaderboard: best score", Printed.ToString());
        Assert.Equal(1, Ads(Printed.ToString()));
    }
}
