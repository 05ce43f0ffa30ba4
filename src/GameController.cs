/*
 * Runs the game session. Start builds three player objects from PlayerAccountDB's fish prefab list
 * and activates the first. ClickStart begins a run and triggers CreatOtherElement's spawning, and
 * Update then advances the run timer in milliseconds while IsStart is true. The same frame time
 * feeds GameConTask's LiftTime and KeepNotBigTime counters. SetValue applies a config row to any
 * GameElement and is shared with the spawners; setCurrentPlayer swaps the active player object
 * while keeping its position. DurationTime measures wall-clock run length and stops the timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class GameController : MonoBehaviour {

    /// <summary>
    /// Set in Awake; CreatOtherElement and GameConTask reach this object through it.
    /// </summary>
    public static GameController Instence = null;
    //泡泡预制体
    public GameObject PaoPaoPrefab;
    [Tooltip("新手指引")]
    public GameObject FirstEnterZhiYin;
    //存储小鱼
    private GameObject Player;
    public Transform GetCoinAndSpecailParsent;
    [Tooltip("当前主角")]
    public GameObject CurrentPlayer;
    public Transform CoinObj;
    public Transform SpecailObj;
    public List<GameObject> FishPrefabList = new List<GameObject>();
    public List<GameObject> FishList = new List<GameObject>();
    public List<GameObject> CoinOrSpecailPrefabList = new List<GameObject>();
    [Tooltip("游戏开始时间")]
    public TimeSpan StartGameTimeSpan;
    public bool IsStart;
    /// <summary>
    /// Run time in milliseconds, shown on the game page.
    /// </summary>
    public float TimerLong;
    /// <summary>
    /// Compared with 2 in Update; while it is below 2, KeepNotBigTime keeps growing.
    /// </summary>
    public int scale = 1;
    /// <summary>
    /// Read by CreatOtherElement.SetFalse to decide whether to hide the current player after a
    /// delay.
    /// </summary>
    public bool PlayerActive = true;
    public Vector3 PlayerChangePst = Vector3.zero;
    // Use this for initialization
    private void Awake()
    {
        Instence = this;
    }
    void Start () {
        FishPrefabList = PlayerAccountDB.GetFishPrefabList;
        CreatFIsh();
        TaskUpdate();
    }
	

	// Update is called once per frame
	void Update () {
        if (IsStart)
        {
            // Time.deltaTime is in seconds, so multiplying by 1000 keeps TimerLong in
            // milliseconds.
            TimerLong += Time.deltaTime * 1000;
            UI_GamePage.Instence.ShowTime((int)TimerLong);
            // The int cast drops each frame's fraction, so LiftTime can trail TimerLong: at 0.0166
            // s per frame it gains 16 instead of 16.6.
            GameConTask.Instence.LiftTime += (int)(Time.deltaTime * 1000);
            if (scale < 2)
            {
                // Reset to 0 whenever scale reaches 2, so KeepNotBigTime measures only the current
                // streak.
                GameConTask.Instence.KeepNotBigTime += (int)(Time.deltaTime * 1000);
            }
            else
            {
                GameConTask.Instence.KeepNotBigTime = 0;
            }
        }
        if (Input.GetKey(KeyCode.Alpha1))
        {
            PlayerAccountDB.SetCurrentSelectRoleGUID(1);
            PlayerAccountDB.AddCoin(200);
            PlayerAccountDB.AddSpecail(100);
        }
        if (Input.GetKey(KeyCode.Alpha2))
        {
            PlayerPrefs.DeleteAll();
        }
    }
    /// <summary>
    /// 任务跨游戏检测，用于加载倒计时
    /// </summary>
    private void TaskUpdate()
    {
        //当前任务已经完成、查看任务是否为可领取状态
        if (PlayerAccountDB.TaskCannEW == 0)
        {
            // When the stored countdown has run out, the finished task is marked so that
            // LookTaskId chooses a new one.
            int currenttime = PlayerTimeCtrl.Instace.GetTaskFlashdown();
            if (currenttime <= 0)
            {
                PlayerAccountDB.SetTaskCannEW(1);
                PlayerAccountDB.SetCurrentTaskFinish(1);
            }
        }
    }
    public void ClickStart()
    {
        VoiceContorller.Instence.PlayDiJi();
        IsStart = true;
        PlayerAccountDB.SetGameWinOrLose(0);
        Umeng.Analytics.PageBegin("StartPlay");
        Umeng.Analytics.Event("ClickStart");
        // Start time in ticks, later read by DurationTime.
        StartGameTimeSpan = new TimeSpan(DateTime.Now.Ticks);
        CreatOtherElement.Instence.StartCreat();//开始创建boss等、元素
        if (PlayerAccountDB.CurrentTaskFinish == 0)//当前任务未完成，播放任务动画
        {
            UI_GamePage.Instence.PlayTaskAnimator();
        }
        if (PlayerAccountDB.FirstPlayGame == 0)
        {
            FirstEnterZhiYin.SetActive(true);
        }
        else
        {
            FirstEnterZhiYin.SetActive(false);
        }
        SetExit.Instence.FirstSetExit();
    }
    public int DurationTime()//判断本次游戏进行了多久
    {
        TimeSpan ts1 = new TimeSpan(DateTime.Now.Ticks);
        // Duration makes the span positive, since start minus now is negative. Only Hours,
        // Minutes, Seconds and Milliseconds are summed: 2 min 3.5 s gives 123500, and the result
        // is then clamped to 1 to 999999.
        TimeSpan time = StartGameTimeSpan.Subtract(ts1).Duration();
        int DurationTime = time.Hours * 60 * 60 * 1000 + time.Minutes * 60 * 1000 + time.Seconds * 1000 + time.Milliseconds;
        if (DurationTime <= 1)
        {
            DurationTime = 1;
        }
        else if (DurationTime >= 999999)
        {
            DurationTime = 999999;
        }
        // Calling this also stops the run timer in Update.
        IsStart = false;
        Debug.Log(DurationTime + "**");
        return DurationTime;
    }
    public void CreatCoinOrSpecail(int index)
    {
        // index selects from CoinOrSpecailPrefabList; the new object is placed under
        // GetCoinAndSpecailParsent at its local origin with unit scale.
        GameObject GetCoinObj = Instantiate(CoinOrSpecailPrefabList[index], transform.position, Quaternion.identity);
        GetCoinObj.transform.SetParent(GetCoinAndSpecailParsent);
        GetCoinObj.transform.localPosition = Vector3.zero;
        GetCoinObj.transform.localScale = Vector3.one;
    }
    private void CreatFIsh()
    {
        // Builds exactly three objects, so FishPrefabList needs at least three entries. Each gets
        // a PaoPaoPrefab child offset 0.2 on local x and config id SelectId + i, and starts
        // inactive.
        for (int i = 0; i < 3; i++)
        {
                Player = Instantiate(FishPrefabList[i], Vector3.zero, Quaternion.identity);
                GameObject PaoPaoObj = Instantiate(PaoPaoPrefab, Vector3.zero, Quaternion.identity);
                PaoPaoObj.transform.SetParent(Player.transform);
                PaoPaoObj.transform.localPosition = new Vector3(0.2f, 0f, 0f);
                PaoPaoObj.transform.localScale = Vector3.one;
				SetValue(Player.GetComponent<GameElement>(), LoadGameConfigDB.Instance.SelectId + i);
                FishList.Add(Player);
                Player.SetActive(false);
         }       
            //设置第一次出现的主角
            CurrentPlayer = FishList[1];
            setCurrentPlayer(0);
    }
    public void SetValue(GameElement gameElement, int Id)
    {
        GameElementInfo Setinfo = new GameElementInfo();
        GameElementDataTableInfo configInfo = LoadGameConfigDB.Instance.GetElementInfo(Id);
        // The Id is stored on the element before the config row is applied to it.
        gameElement.Id = Id;
        Setinfo.SetPropertyInfo(configInfo, gameElement);
    }
    public void setCurrentPlayer(int index)
    {
        // The old player's position is captured first so the newly active entry takes its place;
        // index must be 0 to 2 to match an entry in FishList.
        PlayerChangePst = CurrentPlayer.transform.position;
        for (int i = 0; i < 3; i++)
        {
            if (i == index)
            {
                CurrentPlayer = FishList[index];
                CurrentPlayer.SetActive(true);
                CurrentPlayer.transform.position = PlayerChangePst;
            }
            else
            {
                FishList[i].SetActive(false);
            }
        }
    }
}
