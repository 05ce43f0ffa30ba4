/*
 * Stores the owned character ids in PlayerPrefs as comma-terminated text and parses them back; for
 * example, [1, 4] becomes "1,4,". The list GetDict returns always contains id 1.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
public class OwnFisnIdDB
{
    public static OwnFisnIdDB Instance = new OwnFisnIdDB();
    public const string FishIdKey = "OwnFishDataTable";

    public List<int> SaveId(List<int> currentDict)
    {
        string txt = GetTxtByList(currentDict);
        PlayerPrefs.SetString(FishIdKey, txt);
        // Returns the list re-read from storage, which includes the leading default 1.
        return GetDict();
    }

    /// <summary>
    /// 通过列表返回字符串
    /// </summary>
    /// <param name="dict"></param>
    /// <returns></returns>
    public string GetTxtByList(List<int> dict)
    {
        StringBuilder sb = new StringBuilder();
        if (dict.Count > 0)
        {
            for (int i = 0; i < dict.Count; i++)
            {
                sb.Append(dict[i]);
                // Each id is followed by a comma, so the text ends in one, and an empty list gives
                // an empty string.
                sb.Append(",");
            }

        }
        return sb.ToString();
    }

    /// <summary>
    /// 列表具体数据
    /// </summary>
    /// <returns></returns>
    public List<int> GetDict()
    {
        // Starts from [1], so a stored "1,4," yields [1, 1, 4] and a missing key yields [1].
        List<int> dict = GetEmptyDict();
        string str = PlayerPrefs.GetString(FishIdKey);
        if (string.IsNullOrEmpty(str))
        {
            return dict;
        }
 
        // Splitting "1,4," gives "1", "4" and a trailing empty item, which the loop bound Length -
        // 1 skips. int.Parse throws FormatException on any non-numeric item.
        string[] keyAndValues = str.Split(',');
        if (keyAndValues.Length > 0)
        {
            for (int i = 0; i < keyAndValues.Length - 1; i++)
            {
                dict.Add(int.Parse(keyAndValues[i]));
            }
        }

        return dict;
    }

    /// <summary>
    /// 获取第一次安装键值
    /// </summary>
    /// <returns></returns>
    private List<int> GetEmptyDict()
    {
        return new List<int>() { 1 };
    }

    /// <summary>
    /// 重置为初始拥有的角色
    /// </summary>
    public void ClearAll()
    {
        // This is the stored form of a list holding only id 1.
        PlayerPrefs.SetString(FishIdKey, "1,");
    }
}
