/*
 * Checks whether any not-yet-owned character in the inspector-filled FishIdList already meets its
 * unlock condition, and shows RedObj if so. Start removes owned ids first. For each remaining id
 * it reads the config row, JugdeEnum computes current progress the same way the shop entry does,
 * and ids with progress at or above the requirement are collected and saved through CanGetFishDB.
 * Start then clears the in-memory list, which happens after it has been saved.
 */
using System.Collections.Generic;
using UnityEngine;

public class JudgeCanGetNewFish : MonoBehaviour
{

    public int CanGetCount;
    public int FinishCount;
    public int NeedFinishCount;
    public GameObject RedObj;
    public List<int> FishIdList = new List<int>();
    public List<int> OwnFishList = new List<int>();
    public List<int> CanGetFishList = new List<int>();
    GameFishDataTableInfo configInfo = new GameFishDataTableInfo();
    void Start()
    {
        // RemoveOwnId runs the whole check through JugdeCondition, so the Clear below comes only
        // after the save.
        RemoveOwnId();
        CanGetFishList.Clear();
    }

    /// <summary>
    /// 去掉拥有的角色
    /// </summary>
    public void RemoveOwnId()
    {
        OwnFishList = OwnFisnIdDB.Instance.GetDict();
        for (int i = 0; i < OwnFishList.Count; i++)
        {
            // List.Remove drops only the first match and ignores ids that are not present.
            FishIdList.Remove(OwnFishList[i]);
        }
        // Hidden first; JugdeCondition turns it back on when at least one id qualifies.
        RedObj.SetActive(false);
        JugdeCondition();
    }

    /// <summary>
    /// 判断满足条件的角色
    /// </summary>
    public void JugdeCondition()
    {
        for (int i = 0; i < FishIdList.Count; i++)
        {
            // JugdeEnum reads this shared configInfo field, so it must be assigned before the
            // call.
            configInfo = LoadGameConfigDB.Instance.GetFishInfo(FishIdList[i]);
            JugdeEnum();

            if (FinishCount >= NeedFinishCount)
            {
                CanGetCount++;
                CanGetFishList.Add(FishIdList[i]);
                // Saves the whole list so far after each new match, so the last save holds every
                // qualifying id.
                CanGetFishDB.Instance.SaveId(CanGetFishList);
            }
        }

        if (CanGetCount > 0)
        {
            RedObj.SetActive(true);

        }
        else
        {
            RedObj.SetActive(false);
        }
    }

    void JugdeEnum()
    {
        // An enum value that matches none of these branches leaves FinishCount at the previous
        // fish's value.
        if (configInfo.getFishNeedEnum == GetFishNeedEnum.DownPath)
        {
            FinishCount = TaskFinishDB.GetDownPath;
        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.DownSuzi)
        {
            FinishCount = TaskFinishDB.GetDownSuZi;

        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.RankList)
        {
            FinishCount = TaskFinishDB.GetRankList;
            // Same mapping as the shop entry: under 100 becomes 100, and 100 or more becomes 0.
            if (FinishCount >= 100)
            {
                FinishCount = 0;
            }
            else
            {
                FinishCount = 100;
            }
        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.SingleLongTime)
        {
            FinishCount = PlayerAccountDB.BestLongTime / 1000;

        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.AllLongTime)
        {
            // Integer division, so 125000 gives 125 and then 2.
            FinishCount = TaskFinishDB.GetAllLongTime / 1000 / 60;
        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.AllFinishTask)
        {
            FinishCount = TaskFinishDB.GetTaskFinishCount;
        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.AllLookAds)
        {
            FinishCount = TaskFinishDB.GetLookAdCount;
        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.Escape)
        {
            FinishCount = TaskFinishDB.GetEscape;
        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.ShareOurGame)
        {
            FinishCount = TaskFinishDB.GetShareGame;
        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.CommentOurGame)
        {
            FinishCount = TaskFinishDB.GetCommentOurGame;
        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.Coin)
        {
            FinishCount = PlayerAccountDB.CoinCount;
        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.SpecailCoin)
        {
            FinishCount = PlayerAccountDB.SpecailCoin;
        }

        NeedFinishCount = configInfo.NeedFinishCount;
    }
}
