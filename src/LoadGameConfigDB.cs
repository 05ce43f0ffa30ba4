/*
 * Turns four tab-separated text assets from Resources into dictionaries of row objects keyed by
 * id. Each Get method builds its own dictionary through ReadTable the first time it is called.
 * ReadTable drops the header and blank lines and splits each row on tabs. The Get method then
 * parses the columns by position, resolves asset names with Resources.Load, and looks up the id.
 * Reading one table never loads another, the cached state lives on the static Instance, and
 * SelectId is passed through from PlayerAccountDB.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads the config tables in Resources (tab-separated text, a header row, the id in the first
/// column) on first use; the same info object is returned on each call.
/// </summary>
public class LoadGameConfigDB
{
    /// <summary>
    /// Made when the type is first used. The cached tables belong to this object, so callers share
    /// them only by going through Instance.
    /// </summary>
    public static LoadGameConfigDB Instance = new LoadGameConfigDB();
    public const string ElementConfigName = "ElementConfig";
    public const string FishConfigName = "FishConfig";
    public const string TaskConfigName = "TaskConfig";
    public const string ElementDirctionConfigName = "ElementDirctionConfig";

    private Dictionary<int, GameElementDataTableInfo> elementDict;
    private Dictionary<int, GameFishDataTableInfo> fishDict;
    private Dictionary<int, GameTaskDataTableInfo> taskDict;
    private Dictionary<int, GameElementDirctionDataTableInfo> elementDirctionDict;

    //选中的主角第一个形态的元素Id
    public int SelectId { get { return PlayerAccountDB.CurrentSelectRoleGUID; } }

    /// <summary>
    /// 元素配置: Id, ElementPrefab, FirstShowTime, IntervalTime, WaveNumber, LimitCount, MoveSpeed
    /// </summary>
    public GameElementDataTableInfo GetElementInfo(int id)
    {
        // The dictionary is assigned before its rows are parsed. If a row throws, the rows before
        // it stay, and later calls do not retry the table.
        if (elementDict == null)
        {
            elementDict = new Dictionary<int, GameElementDataTableInfo>();
            // For a row "3\tBoss\t10\t5\t2\t1\t0.2", id 3 maps to the Boss prefab, FirstShowTime
            // 10, IntervalTime 5, WaveNumber 2, LimitCount 1 and MoveSpeed 0.2.
            foreach (string[] row in ReadTable(ElementConfigName))
            {
                GameElementDataTableInfo info = new GameElementDataTableInfo();
                // Resources.Load returns null for an unknown name, so a misspelt prefab leaves
                // ElementPrefab null without any error here.
                info.ElementPrefab = Resources.Load<GameObject>(row[1]);
                info.FirstShowTime = ParseFloat(row[2]);
                info.IntervalTime = ParseFloat(row[3]);
                info.WaveNumber = int.Parse(row[4]);
                info.LimitCount = int.Parse(row[5]);
                info.MoveSpeed = ParseFloat(row[6]);
                // Assigning through the indexer means a repeated id keeps the last row.
                elementDict[int.Parse(row[0])] = info;
            }
        }
        return elementDict[id];
    }

    /// <summary>
    /// 角色配置: Id, getFishNeedEnum, NeedFinishCount, EnFishName, ChFishName, EnDirection, ChDirection, Fishprefab
    /// </summary>
    public GameFishDataTableInfo GetFishInfo(int id)
    {
        if (fishDict == null)
        {
            fishDict = new Dictionary<int, GameFishDataTableInfo>();
            foreach (string[] row in ReadTable(FishConfigName))
            {
                GameFishDataTableInfo info = new GameFishDataTableInfo();
                // Enum.Parse matches member names case-sensitively and throws for text that is
                // neither a name nor a number.
                info.getFishNeedEnum = (GetFishNeedEnum)Enum.Parse(typeof(GetFishNeedEnum), row[1]);
                info.NeedFinishCount = int.Parse(row[2]);
                info.EnFishName = row[3];
                info.ChFishName = row[4];
                info.EnDirection = row[5];
                info.ChDirection = row[6];
                info.Fishprefab = Resources.Load<GameObject>(row[7]);
                fishDict[int.Parse(row[0])] = info;
            }
        }
        return fishDict[id];
    }

    /// <summary>
    /// 任务配置: Id, m_TaskEnum, NeedFinishCount, IsNeedSave, AwardCoinCount, EnDirection, ChDirection
    /// </summary>
    public GameTaskDataTableInfo GetTaskInfo(int id)
    {
        if (taskDict == null)
        {
            taskDict = new Dictionary<int, GameTaskDataTableInfo>();
            foreach (string[] row in ReadTable(TaskConfigName))
            {
                GameTaskDataTableInfo info = new GameTaskDataTableInfo();
                info.m_TaskEnum = (TaskEnum)Enum.Parse(typeof(TaskEnum), row[1]);
                info.NeedFinishCount = int.Parse(row[2]);
                // bool.Parse takes True or False in any case and throws a FormatException for
                // anything else, 1 and 0 included.
                info.IsNeedSave = bool.Parse(row[3]);
                info.AwardCoinCount = int.Parse(row[4]);
                info.EnDirection = row[5];
                info.ChDirection = row[6];
                taskDict[int.Parse(row[0])] = info;
            }
        }
        return taskDict[id];
    }

    /// <summary>
    /// 元素说明配置: Id, Picture, EnName, ChName, EnDirction, ChDirction
    /// </summary>
    public GameElementDirctionDataTableInfo GetElementDirctionInfo(int id)
    {
        if (elementDirctionDict == null)
        {
            elementDirctionDict = new Dictionary<int, GameElementDirctionDataTableInfo>();
            foreach (string[] row in ReadTable(ElementDirctionConfigName))
            {
                GameElementDirctionDataTableInfo info = new GameElementDirctionDataTableInfo();
                info.Picture = Resources.Load<Sprite>(row[1]);
                info.EnName = row[2];
                info.ChName = row[3];
                info.EnDirction = row[4];
                info.ChDirction = row[5];
                elementDirctionDict[int.Parse(row[0])] = info;
            }
        }
        return elementDirctionDict[id];
    }

    /// <summary>
    /// 读取表格，跳过表头和空行
    /// </summary>
    private List<string[]> ReadTable(string name)
    {
        List<string[]> rows = new List<string[]>();
        string[] lines = Resources.Load<TextAsset>(name).text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            // Removing the trailing carriage return lets files saved with CRLF line ends parse. A
            // line of only tabs is not blank and still becomes a row.
            string line = lines[i].TrimEnd('\r');
            if (line.Length > 0)
            {
                // Rows are not checked for width, so a getter that reads a column a short row
                // lacks throws IndexOutOfRangeException.
                rows.Add(line.Split('\t'));
            }
        }
        return rows;
    }

    private float ParseFloat(string str)
    {
        // Invariant culture reads 0.5 the same on every device, whereas the int.Parse calls above
        // use the current culture.
        return float.Parse(str, CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// The id is only the dictionary key and is stored in none of these row classes.
/// </summary>
public class GameElementDataTableInfo
{
    public GameObject ElementPrefab;
    public float FirstShowTime;
    public float IntervalTime;
    public int WaveNumber;
    public int LimitCount;
    public float MoveSpeed;
}

public class GameFishDataTableInfo
{
    public int NeedFinishCount;
    public GetFishNeedEnum getFishNeedEnum;
    public string EnFishName;
    public string ChFishName;
    public string EnDirection;
    public string ChDirection;
    public GameObject Fishprefab;
}

public class GameTaskDataTableInfo
{
    public TaskEnum m_TaskEnum;
    public string EnDirection;
    public string ChDirection;
    public int NeedFinishCount;
    public bool IsNeedSave;
    public int AwardCoinCount;
}

public class GameElementDirctionDataTableInfo
{
    public Sprite Picture;
    public string EnName;
    public string ChName;
    public string EnDirction;
    public string ChDirction;
}
