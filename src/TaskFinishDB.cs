/*
 * Keeps nine player counters in PlayerPrefs, one fixed key each, so they persist between sessions.
 * Each getter reads its key and gets PlayerPrefs' default of 0 when nothing was saved. Each adding
 * setter reads the current value through the matching getter and writes back the sum, so callers
 * pass a change, not a new total. No value is clamped, so a negative argument lowers a count.
 */
using UnityEngine;

/// <summary>
/// Counts behind the fish unlock conditions; each Set adds its argument to the stored count, but
/// SetRankList stores the place on the leaderboard (read as 100, outside the top 100, until one is stored).
/// </summary>
public static class TaskFinishDB
{
    /// <summary>
    /// These strings are the keys saved on the device, so renaming one makes earlier progress read
    /// as 0, or as 100 for the rank.
    /// </summary>
    public const string DownPathKey = "TaskFinishDownPath";
    public const string DownSuZiKey = "TaskFinishDownSuZi";
    public const string RankListKey = "TaskFinishRankList";
    public const string AllLongTimeKey = "TaskFinishAllLongTime";
    public const string TaskFinishCountKey = "TaskFinishTaskFinishCount";
    public const string LookAdCountKey = "TaskFinishLookAdCount";
    public const string EscapeKey = "TaskFinishEscape";
    public const string ShareGameKey = "TaskFinishShareGame";
    public const string CommentOurGameKey = "TaskFinishCommentOurGame";

    public static int GetDownPath { get { return PlayerPrefs.GetInt(DownPathKey); } }
    public static int GetDownSuZi { get { return PlayerPrefs.GetInt(DownSuZiKey); } }
    public static int GetRankList { get { return PlayerPrefs.GetInt(RankListKey, 100); } }
    //累计存活时间，毫秒
    public static int GetAllLongTime { get { return PlayerPrefs.GetInt(AllLongTimeKey); } }
    public static int GetTaskFinishCount { get { return PlayerPrefs.GetInt(TaskFinishCountKey); } }
    public static int GetLookAdCount { get { return PlayerPrefs.GetInt(LookAdCountKey); } }
    public static int GetEscape { get { return PlayerPrefs.GetInt(EscapeKey); } }
    public static int GetShareGame { get { return PlayerPrefs.GetInt(ShareGameKey); } }
    public static int GetCommentOurGame { get { return PlayerPrefs.GetInt(CommentOurGameKey); } }

    public static void SetDowmPathCount(int count)
    {
        // Read, then write: with 3 stored, SetDowmPathCount(2) stores 5. Calling twice for one
        // event counts it twice.
        PlayerPrefs.SetInt(DownPathKey, GetDownPath + count);
    }

    public static void SetDowmSuZiCount(int count)
    {
        PlayerPrefs.SetInt(DownSuZiKey, GetDownSuZi + count);
    }

    public static void SetRankList(int place)
    {
        // This overwrites rather than adds, so the latest place wins even when it is worse than an
        // earlier one.
        PlayerPrefs.SetInt(RankListKey, place);
    }

    /// <summary>
    /// Same accumulation as the other setters: adding 1500 to a stored 60000 gives 61500.
    /// </summary>
    public static void SetAllLongTime(int count)
    {
        PlayerPrefs.SetInt(AllLongTimeKey, GetAllLongTime + count);
    }

    public static void SetTaskFinishCount(int count)
    {
        PlayerPrefs.SetInt(TaskFinishCountKey, GetTaskFinishCount + count);
    }

    public static void SetLookAdCount(int count)
    {
        PlayerPrefs.SetInt(LookAdCountKey, GetLookAdCount + count);
    }

    public static void SetEscape(int count)
    {
        PlayerPrefs.SetInt(EscapeKey, GetEscape + count);
    }

    public static void SetShareGame(int count)
    {
        PlayerPrefs.SetInt(ShareGameKey, GetShareGame + count);
    }

    public static void SetCommentOurGame(int count)
    {
        PlayerPrefs.SetInt(CommentOurGameKey, GetCommentOurGame + count);
    }
}
