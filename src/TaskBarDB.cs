using UnityEngine;

/// <summary>
/// Progress of the current All* task, kept across rounds; each Set stores the value given, and a stored
/// value below 0 (GameConTask's reset values) reads as 0.
/// </summary>
public static class TaskBarDB
{
    public const string AllLifeTimeKey = "TaskBarAllLifeTime";
    public const string AllCoinKey = "TaskBarAllCoin";
    public const string AllSpecailCoinKey = "TaskBarAllSpecailCoin";
    public const string AllEatSmallKey = "TaskBarAllEatSmall";

    //累计存活时间，毫秒
    public static int GetAllLifeTime { get { return System.Math.Max(0, PlayerPrefs.GetInt(AllLifeTimeKey)); } }
    public static int GetAllCoin { get { return System.Math.Max(0, PlayerPrefs.GetInt(AllCoinKey)); } }
    public static int GetAllSpecailCoin { get { return System.Math.Max(0, PlayerPrefs.GetInt(AllSpecailCoinKey)); } }
    public static int GetAllEatSmall { get { return System.Math.Max(0, PlayerPrefs.GetInt(AllEatSmallKey)); } }

    public static void SetAllLifeTime(int value)
    {
        PlayerPrefs.SetInt(AllLifeTimeKey, value);
    }

    public static void SetAllCoin(int value)
    {
        PlayerPrefs.SetInt(AllCoinKey, value);
    }

    public static void SetAllSpecailCoin(int value)
    {
        PlayerPrefs.SetInt(AllSpecailCoinKey, value);
    }

    public static void SetAllEatSmall(int value)
    {
        PlayerPrefs.SetInt(AllEatSmallKey, value);
    }
}
