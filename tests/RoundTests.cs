/*
 * Exercises a round in MainScene: the start button, element spawning, steering, eating, tasks, the
 * exit portal and the move to results. Begin loads the scene and presses start, and Eat drops a
 * prefab on the fish and steps two frames so the contact is handled. Many tests switch the fish
 * off so that spawned elements pile up without being eaten. Spawned objects are counted by the
 * "(Clone)" suffix that Instantiate adds, and GameTest's fixed seed keeps those counts the same
 * from run to run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class RoundTests : GameTest
{
    static GameController Game { get { return GameController.Instence; } }
    static GameObject Player { get { return Game.CurrentPlayer; } }
    /// <summary>
    /// Counts live instances of a prefab by the name Instantiate gives its copies.
    /// </summary>
    static int Count(string name) { return Engine.Objects.Count(o => o.name == name + "(Clone)"); }

    static void Begin()
    {
        Load("MainScene");
        Host.Click("StartBtn");
    }

    static GameObject Put(string prefab, Vector3 at)
    {
        // Spawns a Resources prefab at the position, unrotated.
        return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab), at, Quaternion.identity);
    }

    // Drops the element on the fish; the contact comes on the next frame.
    static void Eat(string prefab)
    {
        Put(prefab, Player.transform.position);
        Engine.Step();
        Engine.Step();
    }

    static void Task(int id)
    {
        // Gives the save a fresh, unfinished task with that id, marked as newly available.
        PlayerAccountDB.SetTaskId(id);
        PlayerAccountDB.SetTaskCannEW(1);
        PlayerAccountDB.SetCurrentTaskFinish(0);
    }

    [Fact]
    public void FormsAreBuiltWithBubblesAndTheFirstShown()
    {
        Load("MainScene");
        var fish = Game.FishList;
        // One clone per size, small to big, each with the bubble as first child and speed falling
        // as size grows: 7, 6, 5. Only the small one is active, and it is the player.
        Assert.Equal(new[] { "PlayerSmall(Clone)", "PlayerNormal(Clone)", "PlayerBig(Clone)" }, fish.Select(f => f.name));
        Assert.All(fish, f => Assert.Equal("PaoPao(Clone)", f.transform.GetChild(0).name));
        Assert.Equal(new[] { 7f, 6f, 5f }, fish.Select(f => f.GetComponent<GameElement>().MoveSpeed));
        Assert.Same(fish[0], Player);
        Assert.Equal(new[] { true, false, false }, fish.Select(f => f.activeSelf));
    }

    [Fact]
    public void StartRunsTheTimerSpawnsAndShowsTheGuide()
    {
        // A stale escape flag of 1 is cleared to 0 once the round starts.
        PlayerAccountDB.SetGameWinOrLose(1);
        Load("MainScene");
        Assert.False(Obj("TouchArea").activeSelf || Obj("JoyStick").activeSelf);
        Host.Click("StartBtn");
        Assert.False(Obj("StartBtn").activeSelf);
        Assert.True(Obj("TouchArea").activeSelf && Obj("JoyStick").activeSelf);
        Engine.Run(1.1f);
        Assert.Equal("00:01", TextOf("TimeText"));
        Assert.Equal(1, Count("Coin"));
        Assert.True(Obj("FirstEnterZhiYin").activeSelf);
        Assert.Equal("Task", Find<UI_GamePage>().TaskAnimator.state);
        Assert.Equal(0, PlayerAccountDB.GetGameWinOrLose);
    }

    [Fact]
    public void SpawnerWarnsThenBuildsABarrier()
    {
        Begin();
        // With the fish off nothing is eaten. By 3.1 s two die balls, one small food and one coin
        // exist; by 18.1 s one side warning is on, and 2 s later a single barrier stands and every
        // warning is off.
        Player.SetActive(false);
        Engine.Run(3.1f);
        Assert.Equal(new[] { 2, 1, 1 }, new[] { Count("DieBall"), Count("SmallFood"), Count("Coin") });
        Engine.Run(15);
        Assert.Single(CreatOtherElement.Instence.PowerWarnList, w => w.activeSelf);
        Engine.Run(2);
        Assert.Single(Engine.Objects, o => o.tag == "Power");
        Assert.DoesNotContain(CreatOtherElement.Instence.PowerWarnList, w => w.activeSelf);
    }

    [Fact]
    public void CapsHoldAndABarrierBringsABossWaveThenTheNextBarrier()
    {
        Begin();
        Player.SetActive(false);
        // After 30.1 s the boss count has reached the cap in entry 4 of the spawn config. By 52.1
        // s a second barrier has come, the other kinds sit at the counts below and the boss count
        // has not grown.
        Engine.Run(30.1f);
        int bosses = Count("Boss");
        Assert.Equal(CreatOtherElement.Instence.configInfoList[4].LimitCount, bosses);
        Assert.Equal(1, Engine.Objects.Count(o => o.tag == "Power"));
        Engine.Run(22);
        Assert.Equal(2, Engine.Objects.Count(o => o.tag == "Power"));
        Assert.Equal(new[] { 6, 2, 4, 5, 3 }, new[] { "DieBall", "BigFood", "SmallFood", "Coin", "SpecailCoin" }.Select(Count));
        Assert.Equal(bosses, Count("Boss"));
    }

    [Fact]
    public void BarrierComesOnTheWarnedSide()
    {
        Begin();
        Player.SetActive(false);
        var creat = CreatOtherElement.Instence;
        // Expected barrier positions by warned side: sides 0 and 1 get the horizontal prefab,
        // sides 2 and 3 the vertical one.
        var at = new[] { new Vector3(13, 13, 0), new Vector3(-13.3f, -13.6f, 0), new Vector3(-19.5f, -1.5f, 0), new Vector3(19.2f, 0.77f, 0) };
        // Each seed picks a side before PowerWarn is called directly, and the barrier appears 2 s
        // later. The four passes take 8 s in all, well before the spawner's own first warning at
        // about 18 s, so PowerCount ends at exactly 4.
        for (int seed = 0; seed < 4; seed++)
        {
            Random.InitState(seed);
            creat.PowerWarn();
            int side = creat.PowerWarnList.FindIndex(w => w.activeSelf);
            Engine.Run(2);
            GameObject made = Engine.Objects.Last(o => o.tag == "Power");
            Assert.Equal(at[side], made.transform.position);
            Assert.Equal(side < 2 ? "HoriPower(Clone)" : "VerPower(Clone)", made.name);
        }
        Assert.Equal(4, creat.PowerCount);
    }

    [Fact]
    public void JoystickDragSteersAndKeysTurnTheFish()
    {
        Begin();
        // A 300-pixel drag to the right moves the fish along +x only and turns it to 180 degrees;
        // holding A puts the knob 50 to the left and turns the fish back to 0.
        Host.Drag("JoyViewport", new Vector2(300, 300), new Vector2(600, 300), 0.2f);
        Assert.True(Player.transform.position.x > 1);
        Assert.Equal(0, Player.transform.position.y, 3);
        Assert.Equal(180, Player.transform.localEulerAngles.y);
        Host.Key(KeyCode.A, 0.5f);
        Assert.Equal(new Vector3(-50, 0, 0), Obj("JoyKnob").transform.localPosition);
        Assert.Equal(0, Player.transform.localEulerAngles.y);
    }

    [Fact]
    public void JoystickKnobIsClampedToItsRadius()
    {
        Begin();
        Transform knob = Obj("JoyKnob").transform;
        // A diagonal drag of 400 each way is cut to the radius of 100, about 70.71 on each axis.
        // The knob then moves 30 back from where it stood, not from the centre: 70.71 - 30 =
        // 40.71.
        Host.Drag("JoyViewport", new Vector2(300, 300), new Vector2(700, 700), 0.2f);
        Assert.Equal(100, knob.localPosition.magnitude, 3);
        Assert.Equal(knob.localPosition.x, knob.localPosition.y, 3);
        Host.Drag("JoyViewport", new Vector2(300, 300), new Vector2(270, 270), 0.1f);
        Assert.Equal(40.71f, knob.localPosition.x, 2);
    }

    [Fact]
    public void TouchSteersTowardThePointerAndHidesTheGuide()
    {
        Begin();
        // Holding the pointer to the right for 0.5 s moves the small fish, speed 7, about 3.5
        // units. The first steer also hides the guide and saves that the game has been played.
        Host.Drag("TouchArea", new Vector2(960, 540), new Vector2(1500, 540), 0.5f);
        Assert.InRange(Player.transform.position.x, 2, 4);
        Assert.Equal(180, Player.transform.localEulerAngles.y);
        Assert.False(Obj("FirstEnterZhiYin").activeSelf);
        Assert.Equal(1, PlayerAccountDB.FirstPlayGame);
    }

    [Fact]
    public void CoinsFlyToTheHudAndAreCredited()
    {
        Begin();
        // Eaten coins fly to the HUD first, so nothing is credited until the flight ends within a
        // second and the flying copies are gone.
        Eat("Coin");
        Eat("SpecailCoin");
        Assert.Equal(0, PlayerAccountDB.CoinCount);
        Engine.Run(1);
        Assert.Equal(new[] { "1", "1" }, new[] { TextOf("CoinText"), TextOf("SpecailCoinText") });
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerAccountDB.CoinCount, PlayerAccountDB.SpecailCoin });
        Assert.Equal(0, Count("CoinFly") + Count("SpecailCoinFly"));
        Assert.Contains("sound: Coin\n", Printed.ToString());
        Assert.Contains("sound: SPecailCoin", Printed.ToString());
    }

    [Fact]
    public void DieBallBossAndBarrierKill()
    {
        // Each case gives the prefab, the number of its death effect, the sound and the spine
        // death animation. from marks where each case's output starts, so it checks only its own
        // lines; three deaths are counted across the reloads.
        foreach (var (prefab, effect, sound, death) in new[] { ("DieBall", 1, "Qiu", "die2"), ("Boss", 4, "Boss", "die2"), ("HoriPower", 3, "ChuDian", "die3") })
        {
            Begin();
            int from = Printed.ToString().Length;
            Eat(prefab);
            Assert.False(Game.IsStart || Game.PlayerActive);
            Assert.NotNull(Obj("DieEffect" + effect + "(Clone)"));
            string said = Printed.ToString().Substring(from).Replace("\r", "");
            Assert.Contains("sound: " + sound + "\n", said);
            Assert.Contains("spine: play " + death + " on track 0\n", said);
        }
        Assert.Equal(3, PlayerAccountDB.PlayerDieCount);
    }

    [Fact]
    public void SizeStaysWithinItsLimitsAndEatenFoodIsReplaced()
    {
        Begin();
        // Big food grows the fish by one form and small food shrinks it; a second small food at
        // the smallest form keeps scale 0. The sizes go 0, 1, 0, 0, 1, 2, and big food at size 2
        // ends the round with scale still 2. Each eaten food is replaced, so the counts stay at 2
        // small and 3 big.
        Eat("BigFood");
        Assert.Same(Game.FishList[1], Player);
        Eat("SmallFood");
        Eat("SmallFood");
        Assert.Same(Game.FishList[0], Player);
        Assert.Equal(0, Game.scale);
        Assert.Equal(2, Count("SmallFood"));
        Eat("BigFood");
        Assert.Same(Game.FishList[1], Player);
        Eat("BigFood");
        Assert.Same(Game.FishList[2], Player);
        Eat("BigFood");
        Assert.Equal(2, Game.scale);
        Assert.False(Game.IsStart);
        Assert.Equal(3, Count("BigFood"));
    }

    // Puts the fish 3 units inside the arena's limit at that height and holds the pointer beyond it for a second.
    static void SwimOut(Vector3 slot)
    {
        // For a slot at x 20 the fish starts at 17, 3 units inside, and the pointer is held at 30,
        // beyond the edge.
        Player.transform.position = new Vector3(slot.x * 0.85f, slot.y, 0);
        Vector3 at = Camera.main.WorldToScreenPoint(new Vector3(slot.x * 1.5f, slot.y, 0));
        Host.Drag("TouchArea", at, at, 1);
    }

    [Fact]
    public void TheEdgeAndClosedDoorsHoldTheFishInAndItEscapesThroughTheOpenSlot()
    {
        Begin();
        SetExit exit = SetExit.Instence;
        // Calls SetExitNumber at once so an exit slot is chosen without waiting for it.
        Engine.Call(exit, "SetExitNumber");
        Vector3 open = exit.PowerList[exit.CurrentIndex].position;
        // Neither the plain edge nor the closed slot mirroring the open one lets the fish out: it
        // stops with |x| between 18.5 and 19 and the round goes on.
        foreach (Vector3 held in new[] { new Vector3(20, 0, 0), new Vector3(-open.x, open.y, 0) })
        {
            SwimOut(held);
            Assert.True(Game.IsStart);
            Assert.InRange(Math.Abs(Player.transform.position.x), 18.5f, 19);
        }
        // Swimming through the open slot ends the round as an escape, and the results scene comes
        // about 2 s later with the award box on.
        SwimOut(open);
        Assert.False(Game.IsStart);
        Assert.Equal((1, 1, 1), (TaskFinishDB.GetEscape, PlayerAccountDB.GetWinCount, PlayerAccountDB.GetGameWinOrLose));
        Engine.Run(2.1f);
        Assert.Equal("GameOver", Scene);
        Assert.True(Obj("TaoShengJiangliKuang").activeSelf);
    }

    [Fact]
    public void TaskShowsProgressAndCompletesWithAwardAndCooldown()
    {
        // Task 4 asks for 3 coins for an award of 10. The third coin completes it: the check mark
        // shows, the award waits to be claimed, no new task is offered, one finish is counted and
        // the cooldown has just begun.
        Task(4);
        Begin();
        Assert.Equal("Collect 3 coins in one round", TextOf("TaskText"));
        Assert.Equal("10", TextOf("AwardCoinText"));
        Eat("Coin");
        Eat("Coin");
        Assert.Equal("2/3", TextOf("TaskBarText"));
        Eat("Coin");
        Assert.True(Obj("QuanAndGou").activeSelf);
        Assert.Equal(new[] { 1, 0, 1 }, new[] { PlayerAccountDB.AGetAward, PlayerAccountDB.TaskCannEW, TaskFinishDB.GetTaskFinishCount });
        Assert.InRange(PlayerTimeCtrl.Instace.GetTaskFlashdown(), PlayerTimeCtrl.TaskFlashTime - 1, PlayerTimeCtrl.TaskFlashTime);
    }

    [Fact]
    public void TaskKindsCountTheirOwnProgress()
    {
        // Task 7 reads its progress from the lifetime coin total, and a stored -10 shows as 0/10.
        // From 8, one coin gives 9/10, which is also saved.
        Task(7);
        TaskBarDB.SetAllCoin(-10);
        Begin();
        Assert.Equal("0/10", TextOf("TaskBarText"));
        Load("Level_01");
        TaskBarDB.SetAllCoin(8);
        Begin();
        Eat("Coin");
        Assert.Equal("9/10", TextOf("TaskBarText"));
        Assert.Equal(9, TaskBarDB.GetAllCoin);
        // Task 5 tracks time without growing; growing twice resets that time to 0 and the task bar
        // is hidden.
        Task(5);
        Begin();
        Engine.Run(0.5f);
        Eat("BigFood");
        Eat("BigFood");
        Assert.Equal(0, GameConTask.Instence.KeepNotBigTime);
        Assert.False(Obj("BarPanel").activeSelf);
        // Task 9 adds round time to the stored lifetime: 59000 ms plus 1.1 s shows as 60/60 and
        // leaves the award waiting.
        Task(9);
        TaskBarDB.SetAllLifeTime(59000);
        Begin();
        Engine.Run(1.1f);
        Assert.Equal("60/60", TextOf("TaskBarText"));
        Assert.Equal(1, PlayerAccountDB.AGetAward);
    }

    [Fact]
    public void FinishedTaskWaitsForItsCooldownThenComesFromTheBestTimeBand()
    {
        // With a fresh finish time the round keeps finished task 4 and does not pick a new one.
        PlayerAccountDB.SetTaskId(4);
        PlayerAccountDB.SetCurrentTaskFinish(1);
        PlayerTimeCtrl.Instace.SaveTaskFinishTime();
        Load("MainScene");
        Assert.True(GameConTask.Instence.IsTaskFinish);
        Assert.Equal(4, PlayerAccountDB.TaskId);
        Random.InitState(2);
        // Each pass expires the 600 s cooldown. The best time picks the band of the next task: up
        // to 20000 ms gives ids 1 to 9, 20001 gives 10 to 27, and so on up to 64 to 72. The new id
        // differs from the last and starts unfinished.
        foreach (var (best, low, high) in new[] { (20000, 1, 9), (20001, 10, 27), (30001, 28, 45), (40001, 46, 63), (50001, 64, 72) })
        {
            int before = PlayerAccountDB.TaskId;
            PlayerAccountDB.SetBestLongTime(best);
            PlayerAccountDB.SetTaskCannEW(0);
            PlayerPrefs.SetString(PlayerTimeCtrl.TaskFinishTimeKey, DateTime.Now.AddSeconds(-601).Ticks.ToString());
            Load("MainScene");
            Assert.InRange(PlayerAccountDB.TaskId, low, high);
            Assert.NotEqual(before, PlayerAccountDB.TaskId);
            Assert.Equal(0, PlayerAccountDB.CurrentTaskFinish);
        }
    }

    [Fact]
    public void ExitPortalOpensAfterMusicAndCountdownWhileTheGapHops()
    {
        Begin();
        Player.SetActive(false);
        var gaps = Find<PowerController>().PowerList;
        var exit = SetExit.Instence;
        int last = -1;
        // The gap is the one barrier slot with a child; over 71 seconds it moves to another slot
        // each second.
        for (int s = 0; s < 71; s++)
        {
            int gap = gaps.FindIndex(t => t.childCount == 1);
            Assert.NotEqual(last, gap);
            last = gap;
            Engine.Run(1);
        }
        // The chosen exit slot now holds its frame and the effect, and five countdown sounds have
        // played, with the special music starting before the last switch back to normal music.
        Transform slot = exit.PowerList[exit.CurrentIndex];
        Assert.Equal(new[] { "ExitFrame" + exit.CurrentIndex, "ExitEffect(Clone)" }, new[] { slot.GetChild(0).name, slot.GetChild(1).name });
        string said = Printed.ToString();
        Assert.Equal(5, said.Split("sound: TaoShengMenDaojishi").Length - 1);
        Assert.InRange(said.IndexOf("music: SpecailBgMusic"), 0, said.LastIndexOf("music: BgMusic"));
    }

    [Fact]
    public void BossChasesDieBallBouncesAndDeathAnimationClears()
    {
        Begin();
        // The boss starts at x -10 and moves 0.5 to 1.5 units toward the fish in 0.5 s, facing 180
        // degrees.
        Random.InitState(1);
        GameObject boss = Put("Boss", new Vector3(-10, 0, 0));
        // On the bottom and right walls, the second by a closed exit slot.
        DownAddFroce low = Put("DieBall", new Vector3(5, -16.6f, 0)).GetComponent<DownAddFroce>(), right = Put("DieBall", new Vector3(21, 6, 0)).GetComponent<DownAddFroce>();
        Engine.Step();
        // One frame after spawning, the ball on the bottom wall moves up and the ball on the right
        // wall moves left.
        Assert.True(low.y > 0 && right.x < 0);
        Engine.Run(0.5f);
        Assert.InRange(boss.transform.position.x, -9.5f, -8.5f);
        Assert.Equal(180, boss.transform.localEulerAngles.y);
        Assert.True(low.transform.position.y > -16.6f && right.transform.position.x < 21);
        // Three big foods take the fish past its largest form, which ends the round; within 0.4 s
        // the death animation plays and its track is cleared.
        Eat("BigFood");
        Eat("BigFood");
        Eat("BigFood");
        Engine.Run(0.4f);
        Assert.Contains("spine: play die2", Printed.ToString());
        Assert.Contains("spine: clear track 0", Printed.ToString());
    }

    [Fact]
    public void RoundEndSavesTimeAndDeathThenLoadsResults()
    {
        TaskFinishDB.SetAllLongTime(5000);
        Begin();
        Engine.Run(1);
        Eat("DieBall");
        // After 1 s the round time is 1000 to 1100 ms; it is saved as the current time, added to
        // the 5000 ms lifetime total, and counted as one death and a loss.
        int time = (int)Game.TimerLong;
        Assert.InRange(time, 1000, 1100);
        Assert.Equal(new[] { time, 5000 + time, 1, 0 }, new[] { PlayerAccountDB.CurrentLongTime, TaskFinishDB.GetAllLongTime, PlayerAccountDB.PlayerDieCount, PlayerAccountDB.GetGameWinOrLose });
        // The results scene loads 2 s after the death: still MainScene at 1.9 s, GameOver at 2.0
        // s.
        Engine.Run(1.9f);
        Assert.Equal("MainScene", Scene);
        Engine.Run(0.1f);
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void DebugKeysGrantCoinsAndWipeTheSave()
    {
        Load("MainScene");
        // Key 1 grants 200 coins and 100 special coins, and key 2 wipes the save.
        Host.Key(KeyCode.Alpha1, 0);
        Assert.Equal(new[] { 200, 100 }, new[] { PlayerAccountDB.CoinCount, PlayerAccountDB.SpecailCoin });
        Host.Key(KeyCode.Alpha2, 0);
        Assert.Equal(0, PlayerAccountDB.CoinCount);
    }
}
