/*
 * Exposes the saved player state as static properties over PlayerPrefs integer keys. Each property
 * reads its key on every access, and each Set method writes at once. The Add and Down methods read
 * the current value and write the result back. Keys never written read as 0, except TaskId, which
 * reads 1. SetSettingLaunguage also raises the language event after writing, and the form prefab
 * list is a plain static list that Clear and Add change in place.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's save: coins, settings, times (milliseconds) and the current task state, as
/// PlayerPrefs ints. The player's form prefabs are kept in memory only.
/// </summary>
public static class PlayerAccountDB
{
    /// <summary>
    /// These strings are the stored key names; changing one makes existing saves read as the
    /// default for that value.
    /// </summary>
    public const string CoinCountKey = "PlayerCoinCount";
    public const string SpecailCoinKey = "PlayerSpecailCoin";
    public const string SettingLaunguageKey = "PlayerSettingLaunguage";
    public const string FirstEnterKey = "PlayerFirstEnter";
    public const string FirstPlayGameKey = "PlayerFirstPlayGame";
    public const string BestLongTimeKey = "PlayerBestLongTime";
    public const string CurrentLongTimeKey = "PlayerCurrentLongTime";
    public const string TaskIdKey = "PlayerTaskId";
    public const string CurrentTaskCountKey = "PlayerCurrentTaskCount";
    public const string CurrentTaskFinishKey = "PlayerCurrentTaskFinish";
    public const string TaskCannEWKey = "PlayerTaskCannEW";
    public const string AGetAwardKey = "PlayerAGetAward";
    public const string CurrentTaskFinishCountKey = "PlayerCurrentTaskFinishCount";
    public const string CurrentTaskAwardCoinKey = "PlayerCurrentTaskAwardCoin";
    public const string PlayerDieCountKey = "PlayerDieCount";
    public const string GameWinOrLoseKey = "PlayerGameWinOrLose";
    public const string WinCountKey = "PlayerWinCount";
    public const string CurrentSelectRoleGUIDKey = "PlayerCurrentSelectRoleGUID";

    /// <summary>
    /// Lives for the whole run rather than in PlayerPrefs, so it is empty each time the app starts.
    /// </summary>
    private static List<GameObject> fishPrefabList = new List<GameObject>();

    //金币
    public static int CoinCount { get { return PlayerPrefs.GetInt(CoinCountKey); } }

    /// <summary>
    /// Read, add, write: with 120 coins, AddCoin(30) stores 150, and a negative count lowers the
    /// total.
    /// </summary>
    public static void AddCoin(int count)
    {
        PlayerPrefs.SetInt(CoinCountKey, CoinCount + count);
    }

    /// <summary>
    /// No lower bound is applied: with 20 coins, DownCoin(50) stores -30.
    /// </summary>
    public static void DownCoin(int count)
    {
        PlayerPrefs.SetInt(CoinCountKey, CoinCount - count);
    }

    //特殊金币
    public static int SpecailCoin { get { return PlayerPrefs.GetInt(SpecailCoinKey); } }

    /// <summary>
    /// Follows the same read-and-write pattern as the coin methods, on the special coin key.
    /// </summary>
    public static void AddSpecail(int count)
    {
        PlayerPrefs.SetInt(SpecailCoinKey, SpecailCoin + count);
    }

    public static void DownSpecail(int count)
    {
        PlayerPrefs.SetInt(SpecailCoinKey, SpecailCoin - count);
    }

    //语言 0:English 1:中文
    public static int SettingLaunguage { get { return PlayerPrefs.GetInt(SettingLaunguageKey); } }

    public static void SetSettingLaunguage(int value)
    {
        PlayerPrefs.SetInt(SettingLaunguageKey, value);
        // The value is written before the event is raised, so a listener that reads
        // SettingLaunguage gets the new one.
        SystemCommonEvent.Instance.UpdateUILanguageEvent.Invoke(OpenCloseSettign.UILanguage);
    }

    public static int FirstEnter { get { return PlayerPrefs.GetInt(FirstEnterKey); } }

    public static void SetFirstEnter(int value)
    {
        PlayerPrefs.SetInt(FirstEnterKey, value);
    }

    public static int FirstPlayGame { get { return PlayerPrefs.GetInt(FirstPlayGameKey); } }

    public static void SetFirstPlayGame(int value)
    {
        PlayerPrefs.SetInt(FirstPlayGameKey, value);
    }

    //最高存活时间，毫秒
    public static int BestLongTime { get { return PlayerPrefs.GetInt(BestLongTimeKey); } }

    /// <summary>
    /// Stores the value as given and leaves any comparison with the current best to the caller;
    /// 65.5 seconds is stored as 65500.
    /// </summary>
    public static void SetBestLongTime(int value)
    {
        PlayerPrefs.SetInt(BestLongTimeKey, value);
    }

    //本局存活时间，毫秒
    public static int CurrentLongTime { get { return PlayerPrefs.GetInt(CurrentLongTimeKey); } }

    public static void SetCurrentLongTime(int value)
    {
        PlayerPrefs.SetInt(CurrentLongTimeKey, value);
    }

    //当前任务Id，新存档为1
    public static int TaskId { get { return PlayerPrefs.GetInt(TaskIdKey, 1); } }

    /// <summary>
    /// SetTaskId(0) stores 0; the default of 1 applies only while the key has never been written.
    /// </summary>
    public static void SetTaskId(int value)
    {
        PlayerPrefs.SetInt(TaskIdKey, value);
    }

    public static int CurrentTaskCount { get { return PlayerPrefs.GetInt(CurrentTaskCountKey); } }

    public static void SetCurrentTaskCount(int value)
    {
        PlayerPrefs.SetInt(CurrentTaskCountKey, value);
    }

    //当前任务是否完成 0:未完成 1:完成
    public static int CurrentTaskFinish { get { return PlayerPrefs.GetInt(CurrentTaskFinishKey); } }

    public static void SetCurrentTaskFinish(int value)
    {
        PlayerPrefs.SetInt(CurrentTaskFinishKey, value);
    }

    //是否可以换新任务 0:冷却中 1:可以
    public static int TaskCannEW { get { return PlayerPrefs.GetInt(TaskCannEWKey); } }

    public static void SetTaskCannEW(int value)
    {
        PlayerPrefs.SetInt(TaskCannEWKey, value);
    }

    //奖励是否未领取 1:未领取
    public static int AGetAward { get { return PlayerPrefs.GetInt(AGetAwardKey); } }

    public static void SetAGetAward(int value)
    {
        PlayerPrefs.SetInt(AGetAwardKey, value);
    }

    public static int CurrentTaskFinishCount { get { return PlayerPrefs.GetInt(CurrentTaskFinishCountKey); } }

    public static void SetCurrentTaskFinishCount(int value)
    {
        PlayerPrefs.SetInt(CurrentTaskFinishCountKey, value);
    }

    public static int GetCurrentTaskAwardCoin { get { return PlayerPrefs.GetInt(CurrentTaskAwardCoinKey); } }

    public static void SetCurrentTaskAwardCoin(int value)
    {
        PlayerPrefs.SetInt(CurrentTaskAwardCoinKey, value);
    }

    public static int PlayerDieCount { get { return PlayerPrefs.GetInt(PlayerDieCountKey); } }

    public static void AddPlayerDieCount(int count)
    {
        PlayerPrefs.SetInt(PlayerDieCountKey, PlayerDieCount + count);
    }

    //本局胜负 0:失败 1:胜利
    public static int GetGameWinOrLose { get { return PlayerPrefs.GetInt(GameWinOrLoseKey); } }

    public static int GetWinCount { get { return PlayerPrefs.GetInt(WinCountKey); } }

    /// <summary>
    /// SetGameWinOrLose overwrites the last result, while AddWinCount adds to a running total.
    /// </summary>
    public static void SetGameWinOrLose(int value)
    {
        PlayerPrefs.SetInt(GameWinOrLoseKey, value);
    }

    public static void AddWinCount(int count)
    {
        PlayerPrefs.SetInt(WinCountKey, GetWinCount + count);
    }

    //选中的角色，即主角第一个形态的元素Id
    public static int CurrentSelectRoleGUID { get { return PlayerPrefs.GetInt(CurrentSelectRoleGUIDKey); } }

    /// <summary>
    /// LoadGameConfigDB.SelectId reads this key on every access, so a new choice shows there at
    /// once.
    /// </summary>
    public static void SetCurrentSelectRoleGUID(int id)
    {
        PlayerPrefs.SetInt(CurrentSelectRoleGUIDKey, id);
    }

    //主角三个形态的预制体，跨场景保存在内存中
    public static List<GameObject> GetFishPrefabList { get { return fishPrefabList; } }

    /// <summary>
    /// GetFishPrefabList hands out this same list, so clearing it here also empties any reference a
    /// caller kept.
    /// </summary>
    public static void ClearFishPrefabList()
    {
        fishPrefabList.Clear();
    }

    /// <summary>
    /// Prefabs keep the order they are added in, and nothing stops a prefab being added twice.
    /// </summary>
    public static void AddFishPrefabList(GameObject prefab)
    {
        fishPrefabList.Add(prefab);
    }
}
