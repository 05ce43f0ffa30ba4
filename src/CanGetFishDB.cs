/*
 * Stores a list of integer ids in PlayerPrefs under one key as comma-terminated text, so [3, 7]
 * becomes "3,7,". SaveId writes the list and then returns what GetDict parses back from the stored
 * text. ClearAll writes an empty string, which GetDict turns into an empty list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class CanGetFishDB : MonoBehaviour
{
    public const string FishIdKey = "CanGetFishDataTable";
    public static CanGetFishDB Instance = new CanGetFishDB();

    /// <summary>
    /// 保存传入的数据
    /// </summary>
    /// <param name="currentDict"></param>
    /// <returns></returns>
    public List<int> SaveId(List<int> currentDict)
    {
        // Each id is followed by a comma, including the last one, and an empty list gives an empty
        // string.
        string str = GetTxtByList(currentDict);

        PlayerPrefs.SetString(FishIdKey, str);
        return GetDict();
    }

    /// <summary>
    /// 讲传入的数据转换为为指定字符串格式
    /// </summary>
    /// <param name="dict"></param>
    /// <returns></returns>
    public string GetTxtByList(List<int> dict)
    {
        StringBuilder stb = new StringBuilder();
        if (dict.Count > 0)
        {
            for (int i = 0; i < dict.Count; i++)
            {
                stb.Append(dict[i]);
                stb.Append(",");
            }
        }
        return stb.ToString();
    }

    /// <summary>
    /// 得到当前全部数据
    /// </summary>
    /// <returns></returns>
    public List<int> GetDict()
    {
        List<int> dict = GetEmptyDict();
        string str = PlayerPrefs.GetString(FishIdKey);
        // A key that was never written is treated the same as a cleared one, so a first launch
        // yields an empty list.
        if (string.IsNullOrEmpty(str))
        {
            return dict;
        }
        string[] textArray = str.Split(',');
        if (textArray.Length > 0)
        {
            // Splitting "3,7," gives "3", "7" and a trailing empty piece, so the loop stops one
            // short to skip it and returns [3, 7]. Any other non-numeric piece makes int.Parse
            // throw.
            for (int i = 0; i < textArray.Length-1; i++)
            {
                int id = int.Parse(textArray[i]);
                dict.Add(id);
            }
        }
        return dict;
    }

    /// <summary>
    /// 清零全部数据
    /// </summary>
    public void ClearAll()
    {
        PlayerPrefs.SetString(FishIdKey, string.Empty);
    }

    /// <summary>
    /// 得到初始情况下数据表数据
    /// </summary>
    /// <returns></returns>
    private List<int> GetEmptyDict()
    {
        List<int> dict = new List<int>();
        return dict;
    }
}
