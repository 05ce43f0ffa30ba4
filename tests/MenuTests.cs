/*
 * Exercises the main menu scene Level_01 on the fresh save and fixed seed that GameTest sets up
 * before each test. Tests drive it through Host clicks, drags and keys, then check scene changes,
 * object states, saved values and the lines the game prints to the captured console, such as
 * "sound:" and "leaderboard:". Language comes from the LANG variable on the first launch only, and
 * later launches keep the stored choice. Screen size is static state, so tests that change it put
 * 1920x1080 back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Runs the action with LANG set, then puts back the earlier value even if the action throws; a
    /// null earlier value removes the variable again.
    /// </summary>
    static void WithLang(string lang, Action run)
    {
        string old = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", lang);
        try { run(); } finally { Environment.SetEnvironmentVariable("LANG", old); }
    }

    /// <summary>
    /// The guide list's local y, which drags on DragBg move and clamp.
    /// </summary>
    static float GuideY { get { return Obj("GuideContent").transform.localPosition.y; } }

    [Fact]
    public void FirstLaunchTakesTheSystemLanguageAndLaterLaunchesKeepIt()
    {
        // The first load stores language 1; the second load under an English locale still shows
        // the Chinese logo, so the stored setting wins over LANG.
        WithLang("zh_CN.UTF-8", () => Load("Level_01"));
        Assert.Equal(1, PlayerAccountDB.SettingLaunguage);
        Assert.Equal("Chinese", Obj("Logo").GetComponent<Animator>().state);
        WithLang("en_US.UTF-8", () => Load("Level_01"));
        Assert.Equal("Chinese", Obj("Logo").GetComponent<Animator>().state);
    }

    [Fact]
    public void StartButtonLoadsTheRound()
    {
        Load("Level_01");
        Host.Click("StartBtn");
        Assert.Equal("MainScene", Scene);
        Assert.Contains("sound: DiJi", Printed.ToString());
    }

    [Fact]
    public void SettingsAndOurGamesButtonsOpenTheirPages()
    {
        Load("Level_01");
        Host.Click("SetBtn");
        Assert.True(Obj("SetPage").activeSelf);
        Assert.False(Obj("Tx").activeSelf);
        Host.Click("OurGameBtn");
        Assert.True(Obj("OurGamePage").activeSelf);
    }

    [Fact]
    public void ShopButtonLoadsTheShop()
    {
        Load("Level_01");
        Host.Click("ShopBtn");
        Assert.Equal("Level_Shop", Scene);
    }

    [Fact]
    public void RankListButtonShowsScoresReportedInOtherScenesAndARankedPlayerMeetsTheRankFish()
    {
        Load("Level_01");
        Assert.DoesNotContain(8, CanGetFishDB.Instance.GetDict());
        // 3100 ms set as the round time; the results scene reports it, and the rank list then
        // shows it as "best score 3", whole seconds truncated.
        PlayerAccountDB.SetCurrentLongTime(3100);
        Load("GameOver");
        Host.Click("MainMenuBtn");
        Host.Click("RankListBtn");
        Assert.Contains("leaderboard: best score 3", Printed.ToString());
        Assert.Equal(1, TaskFinishDB.GetRankList);
        Assert.Contains(8, CanGetFishDB.Instance.GetDict());
    }

    [Fact]
    public void ShopMarkerShowsAndSavesUnownedFishWhoseConditionIsMet()
    {
        // These balances would mark fish 2 and fish 3, but fish 3 is owned, so only fish 2 is
        // marked and saved.
        PlayerAccountDB.AddCoin(200);
        PlayerAccountDB.AddSpecail(50);
        OwnFisnIdDB.Instance.SaveId(new List<int> { 3 });
        Load("Level_01");
        Assert.True(Obj("ShopRed").activeSelf);
        Assert.Equal(new[] { 2 }, CanGetFishDB.Instance.GetDict());
    }

    [Fact]
    public void GuideEntriesFollowTheLanguageScrollWithinLimitAndExit()
    {
        WithLang("zh_CN.UTF-8", () => Load("Level_01"));
        Assert.Equal("即死球", TextOf("Name0"));
        // A 1460-pixel downward drag overshoots, so the guide stops at its 1920x1080 upper limit
        // of 645.
        Host.Drag("DragBg", new Vector2(960, 540), new Vector2(960, 2000), 0.2f);
        Assert.Equal(645f, GuideY);
        Host.Click("GuideExitBtn");
        Assert.False(Obj("ZhiNanPanel").activeSelf);
        Assert.True(Obj("MenuBg").activeSelf);
    }

    [Fact]
    public void GuideScrollClampsToLimitsChosenByScreenShape()
    {
        Load("Level_01");
        // An upward drag past the end stops at the lower limit of 17.
        Host.Drag("DragBg", new Vector2(0, 2000), Vector2.zero, 0.2f);
        Assert.Equal(17f, GuideY);
        // A 4:3 screen gives other limits, 544 and 151, so the scene is loaded again after the
        // change.
        Screen.width = 1024;
        Screen.height = 768;
        try
        {
            Load("Level_01");
            Host.Drag("DragBg", Vector2.zero, new Vector2(0, 2000), 0.2f);
            Assert.Equal(544f, GuideY);
            Host.Drag("DragBg", new Vector2(0, 2000), Vector2.zero, 0.2f);
            Assert.Equal(151f, GuideY);
        }
        finally { Screen.width = 1920; Screen.height = 1080; }
    }

    [Fact]
    public void ShowDrawsTheTitleWithItsLettersSpreadAndEachLineRestartsTheShift()
    {
        Load("Level_01");
        Host.Show();
        // Each letter is shifted by 12 more than the one before, and the shift restarts at 0 after
        // the newline: "Escape" runs 0 to 60, and "the Deep", with its space, runs 0 to 84.
        // Carriage returns are dropped so the newline matches on any platform.
        Assert.Contains("Title \"Escape\\nthe Deep\" x 0 12 24 36 48 60 0 12 24 36 48 60 72 84\n", Printed.ToString().Replace("\r", ""));
    }

    [Fact]
    public void EscapeTwiceWithinASecondQuitsButNotAfterAPause()
    {
        Load("Level_01");
        // The first press starts a one-second window; after 1.1 s it has closed, so the second
        // press only starts a new one, and the third press falls inside it and quits.
        Host.Key(KeyCode.Escape, 0);
        Engine.Run(1.1f);
        Host.Key(KeyCode.Escape, 0);
        Assert.False(Engine.QuitRequested);
        Host.Key(KeyCode.Escape, 0);
        Assert.True(Engine.QuitRequested);
    }
}
