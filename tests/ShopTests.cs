/*
 * Exercises the fish shop Level_Shop: the picture book of Scenes.FishCount entries, buying with
 * coins or special coins, fish earned through tasks, the detail box and background dragging. Entry
 * state is read from objects named by id: Fish{id} is lit or dimmed by its skeleton material, and
 * Red{id} marks a fish whose condition is met but which is not yet owned. Owned and gettable fish
 * are stored in PlayerPrefs as comma-ended id lists through OwnFisnIdDB and CanGetFishDB, and the
 * menu scene computes the same markers from the same conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Material name of a fish's skeleton, "Light" for lit and "An" for dim.
    /// </summary>
    static string Mat(int id) { return Obj("Fish" + id).GetComponent<SkeletonGraphic>().material.name; }
    /// <summary>
    /// Ids from 1 to FishCount whose red marker is on, in ascending order.
    /// </summary>
    static IEnumerable<int> Reds() { return Enumerable.Range(1, Scenes.FishCount).Where(i => Obj("Red" + i).activeSelf); }
    static Vector3 Bg { get { return Obj("BgMove").transform.localPosition; } }

    static void MixedProgress()
    {
        // Rank 99, best time 59999 ms, lifetime 1800000 ms (30 minutes), 50 special coins and 199
        // coins, one short of the 200 that fish 2 needs.
        PlayerPrefs.SetInt(TaskFinishDB.RankListKey, 99);
        PlayerAccountDB.SetBestLongTime(59999);
        TaskFinishDB.SetAllLongTime(1800000);
        PlayerAccountDB.AddSpecail(50);
        PlayerAccountDB.AddCoin(199);
    }

    [Fact]
    public void OwnedFishAndFishOneAreLitInThePictureBook()
    {
        OwnFisnIdDB.Instance.SaveId(new List<int> { 4 });
        Load("Level_Shop");
        // Owning fish 4 lights fish 1 and fish 4; fish 1 is lit without being saved.
        Assert.Equal(new[] { "Light", "An", "An", "Light" }, Enumerable.Range(1, 4).Select(Mat));
    }

    [Fact]
    public void ClickingAFishShowsItsConditionProgressPreviewAndStartButton()
    {
        Load("Level_Shop");
        Host.Click("FishEntry12");
        // Fish 12 needs 5 ads; with none watched it shows 0/5 and the cover, and the start button
        // stays hidden.
        Assert.Equal("Octopus|Watch 5 ads|0/5", TextOf("FishNameText") + "|" + TextOf("FishNeedText") + "|" + TextOf("CurrentFinishText"));
        Assert.Equal("章鱼", BugFishAndShow.Instence.BuyFishChName);
        Assert.True(Obj("BugFishZheZhao").activeSelf);
        Assert.False(Obj("StartGameBtn").activeSelf);
        // Fish 1 is owned, so its entry drops the cover, shows start and puts one preview fish
        // under ShowFishPos.
        Host.Click("FishEntry1");
        Assert.Equal("ShowFishPos", Assert.Single(Engine.Objects, o => o.name == "ShowFish(Clone)").transform.parent.name);
        Assert.False(Obj("BugFishZheZhao").activeSelf);
        Assert.True(Obj("StartGameBtn").activeSelf);
    }

    [Fact]
    public void BuyingWithCoinsOrSpecialCoinsOrTakingATaskFishOwnsLightsChargesAndClearsTheMarker()
    {
        PlayerAccountDB.AddCoin(150);
        PlayerAccountDB.AddSpecail(60);
        TaskFinishDB.SetEscape(1);
        Load("Level_Shop");
        // With 150 coins the cover stays over the buy button, so the click reaches the cover and
        // nothing is charged.
        Host.Click("FishEntry2");
        Host.Click("CoinBuyBtn");
        Assert.Contains("CoinBuyBtn is covered by BugFishZheZhao", Printed.ToString());
        Assert.Equal(150, PlayerAccountDB.CoinCount);
        // With 250 coins fish 2 costs 200, leaving 50, and fish 3 costs 50 special coins, leaving
        // 10.
        PlayerAccountDB.AddCoin(100);
        Host.Click("FishEntry2");
        Host.Click("CoinBuyBtn");
        Host.Click("FishEntry3");
        Host.Click("SpecailBuyBtn");
        Assert.Equal((50, 10), (PlayerAccountDB.CoinCount, PlayerAccountDB.SpecailCoin));
        Assert.Equal(new[] { "Light", "Light" }, new[] { Mat(2), Mat(3) });
        Assert.Equal(new[] { 2, 3 }, OwnFisnIdDB.Instance.GetDict().Where(id => id > 1));
        Assert.DoesNotContain(2, Reds());
        Assert.True(Obj("StartGameBtn").activeSelf);
        // The escape count of 1 marks fish 13.
        Assert.Contains(13, Reds());
        // Fish 4 is taken through its task cover and fish 13 by its condition, both through
        // OtherGetBtn, with no charge.
        Host.Click("FishEntry4");
        Host.Click("NeedUrlZheZhao");
        Host.Click("OtherGetBtn");
        Host.Click("FishEntry13");
        Host.Click("OtherGetBtn");
        Assert.Equal((50, 10), (PlayerAccountDB.CoinCount, PlayerAccountDB.SpecailCoin));
        Assert.Equal(new[] { "Light", "Light" }, new[] { Mat(4), Mat(13) });
        Assert.DoesNotContain(13, Reds());
    }

    [Fact]
    public void TaskOverlaysOpenTheirAddressAndRecordTheTask()
    {
        Load("Level_Shop");
        // Each of fish 4 to 7 has a task cover, and clicking it records that task; fish 4 and 5
        // open their addresses, and the cover is hidden after.
        foreach (int id in new[] { 4, 5, 6, 7 })
        {
            Host.Click("FishEntry" + id);
            Host.Click("NeedUrlZheZhao");
        }
        Assert.Equal((1, 1, 1, 1), (TaskFinishDB.GetDownPath, TaskFinishDB.GetDownSuZi, TaskFinishDB.GetShareGame, TaskFinishDB.GetCommentOurGame));
        Assert.Contains("open url: https://apps.example/app/other-game-a", Printed.ToString());
        Assert.Contains("open url: https://apps.example/app/other-game-b", Printed.ToString());
        Assert.False(Obj("NeedUrlZheZhao").activeSelf);
    }

    [Fact]
    public void CloseHidesTheBoxStartLoadsTheRoundAndReturnGoesToTheMenu()
    {
        OwnFisnIdDB.Instance.SaveId(new List<int> { 5 });
        Load("Level_Shop");
        Host.Click("FishEntry5");
        Host.Click("CloseBtn");
        Assert.False(Obj("ShowKuang").activeSelf);
        Host.Click("FishEntry5");
        // The start button stores fish 5 as the chosen role at once, but MainScene becomes active
        // only on the next frame.
        Obj("StartGameBtn").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Equal(5, PlayerAccountDB.CurrentSelectRoleGUID);
        Engine.Step();
        Assert.Equal("MainScene", Scene);
        Load("Level_Shop");
        Host.Click("ReturnBtn");
        Assert.Equal("Level_01", Scene);
    }

    [Fact]
    public void DraggingThePanelMovesTheShopBackground()
    {
        Load("Level_Shop");
        // The background moves by the drag distance: -500 and -200 pixels.
        Host.Drag("Panel", new Vector2(960, 540), new Vector2(460, 340), 0.2f);
        Assert.Equal(new Vector3(-500, -200, 0), Bg);
    }

    [Fact]
    public void ShopDragNeedsThePanelAndClampsToLimitsChosenByScreenShape()
    {
        Load("Level_Shop");
        // A drag that starts on a fish entry, not the panel, leaves the background where it was.
        Host.Drag("FishEntry3", Vector2.zero, new Vector2(500, 500), 0.2f);
        Assert.Equal(Vector3.zero, Bg);
        // At 1920x1080 the background stops at 17, 123 at one end and -610, -1083 at the other.
        Host.Drag("Panel", Vector2.zero, new Vector2(3000, 3000), 0.2f);
        Assert.Equal(new Vector3(17, 123, 0), Bg);
        Host.Drag("Panel", new Vector2(3000, 3000), Vector2.zero, 0.2f);
        Assert.Equal(new Vector3(-610, -1083, 0), Bg);
        try
        {
            // Other screen shapes set other upper limits: -121, 130 at 2160x1080 and 22, 5 at
            // 1024x768.
            foreach (var (w, h, x, y) in new[] { (2160, 1080, -121f, 130f), (1024, 768, 22f, 5f) })
            {
                Screen.width = w;
                Screen.height = h;
                Load("Level_Shop");
                Host.Drag("Panel", Vector2.zero, new Vector2(3000, 3000), 0.2f);
                Assert.Equal(new Vector3(x, y, 0), Bg);
            }
        }
        finally { Screen.width = 1920; Screen.height = 1080; }
    }

    [Fact]
    public void RedMarkersShowOnEntriesWhoseConditionIsMet()
    {
        // 200 coins alone mark fish 2 and nothing else.
        PlayerAccountDB.AddCoin(200);
        Load("Level_Shop");
        Assert.Equal(new[] { 2 }, Reds());
    }

    [Fact]
    public void DecorativeFishSwimsBetweenItsLimits()
    {
        Load("Level_Shop");
        Transform swim = Obj("SwimFish").transform;
        float min = 0, max = 0;
        // Tracks the lowest and highest x over 1000 frames; the fish turns back at about 300 on
        // each side.
        for (int i = 0; i < 1000; i++)
        {
            Engine.Step();
            min = Math.Min(min, swim.localPosition.x);
            max = Math.Max(max, swim.localPosition.x);
        }
        Assert.InRange(max, 300f, 302f);
        Assert.InRange(min, -302f, -300f);
    }

    [Fact]
    public void SpaceClearsOwnedAndCanGetListsAndQGrantsTaskProgress()
    {
        OwnFisnIdDB.Instance.SaveId(new List<int> { 4 });
        CanGetFishDB.Instance.SaveId(new List<int> { 8 });
        Load("Level_Shop");
        // Space clears both lists, leaving only fish 1 stored as owned; Q sets escape 1, lifetime
        // 1000, comment 1 and ad count 5.
        Host.Key(KeyCode.Space, 0);
        Assert.Equal("1,", PlayerPrefs.GetString(OwnFisnIdDB.FishIdKey));
        Assert.Empty(CanGetFishDB.Instance.GetDict());
        Host.Key(KeyCode.Q, 0);
        Assert.Equal((1, 1000, 1, 5), (TaskFinishDB.GetEscape, TaskFinishDB.GetAllLongTime, TaskFinishDB.GetCommentOurGame, TaskFinishDB.GetLookAdCount));
    }

    [Fact]
    public void StoredIdListsEndEachIdWithACommaAndAlwaysOwnFishOne()
    {
        // An empty save owns fish 1 only. SaveId returns the list with fish 1 added, yet the
        // stored text holds just the ids passed in, each followed by a comma.
        Assert.Equal(new[] { 1 }, OwnFisnIdDB.Instance.GetDict());
        Assert.Empty(CanGetFishDB.Instance.GetDict());
        Assert.Equal(new[] { 1, 4, 7 }, OwnFisnIdDB.Instance.SaveId(new List<int> { 4, 7 }));
        Assert.Equal(new[] { 2, 8 }, CanGetFishDB.Instance.SaveId(new List<int> { 2, 8 }));
        Assert.Equal("4,7,|2,8,", PlayerPrefs.GetString(OwnFisnIdDB.FishIdKey) + "|" + PlayerPrefs.GetString(CanGetFishDB.FishIdKey));
    }

    [Fact]
    public void RankSecondsMinutesAndCoinConditionsMarkTheSameFishInMenuAndShop()
    {
        // The same progress marks fish 3, 8 and 10 in the menu and in the shop.
        MixedProgress();
        Load("Level_01");
        Assert.Equal(new[] { 3, 8, 10 }, CanGetFishDB.Instance.GetDict());
        Load("Level_Shop");
        Assert.Equal(new[] { 3, 8, 10 }, Reds());
    }

    [Fact]
    public void EntryOverlayAndProgressFollowRankSecondsMinutesAndCoins()
    {
        MixedProgress();
        Load("Level_Shop");
        // Opens an entry and reports whether its cover is shown.
        bool Covered(int id) { Host.Click("FishEntry" + id); return Obj("BugFishZheZhao").activeSelf; }
        Assert.False(Covered(8));
        Assert.True(Covered(9));
        Assert.False(Covered(10));
        // The last entry opened is fish 10, whose minutes show as 30/30 from the 1800000 ms
        // lifetime.
        Assert.Equal("30/30", TextOf("CurrentFinishText"));
        Assert.True(Covered(2));
        Assert.Equal("200", TextOf("NeedCoinText"));
    }
}
