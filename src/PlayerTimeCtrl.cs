using System;
using UnityEngine;

/// <summary>
/// Cooldown between a finished task and the next one; the finish time is saved as DateTime ticks.
/// </summary>
public class PlayerTimeCtrl
{
    public static PlayerTimeCtrl Instace = new PlayerTimeCtrl();
    public const string TaskFinishTimeKey = "TaskFinishTime";
    //冷却时间，秒
    public const int TaskFlashTime = 600;

    /// <summary>
    /// 保存任务完成的时间
    /// </summary>
    public void SaveTaskFinishTime()
    {
        PlayerPrefs.SetString(TaskFinishTimeKey, DateTime.Now.Ticks.ToString());
    }

    /// <summary>
    /// 剩余冷却秒数；没有保存过时返回0，冷却结束后为0或负数
    /// </summary>
    public int GetTaskFlashdown()
    {
        string str = PlayerPrefs.GetString(TaskFinishTimeKey);
        if (string.IsNullOrEmpty(str))
        {
            return 0;
        }
        TimeSpan passed = new TimeSpan(DateTime.Now.Ticks - long.Parse(str));
        return TaskFlashTime - (int)passed.TotalSeconds;
    }
}
