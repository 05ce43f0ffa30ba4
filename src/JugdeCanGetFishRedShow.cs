/*
 * Drives per-character red markers. It hides every marker, removes owned ids from FishIdList, then
 * for each remaining id computes progress toward the unlock condition. It lights the marker of any
 * id whose progress meets the configured requirement. The static Instence set in Awake lets other
 * code call RemoveOwnId again to refresh the markers.
 */
using System.Collections.Generic;
using UnityEngine;

public class JugdeCanGetFishRedShow : MonoBehaviour
{
    public static JugdeCanGetFishRedShow Instence = null;
    private void Awake()
    {
        Instence = this;
    }
    public int FinishCount;
    public int NeedFinishCount;
    public List<int> FishIdList = new List<int>();
    public List<int> OwnFishList = new List<int>();
    public List<GameObject> AllRedList = new List<GameObject>();


    GameFishDataTableInfo configInfo = new GameFishDataTableInfo();
    void Start()
    {
        RemoveOwnId();
    }

    /// <summary>
    /// 去掉拥有的角色
    /// </summary>
    public void RemoveOwnId()
    {
        // Hides all markers before re-evaluating, so the markers of now-owned ids go off.
        LoadCanGetList();
        OwnFishList = OwnFisnIdDB.Instance.GetDict();
        for (int i = 0; i < OwnFishList.Count; i++)
        {
            // Removals stay in the list, so later calls only re-check ids that are still not
            // owned.
            FishIdList.Remove(OwnFishList[i]);
        }
        JugdeCondition();
    }

    /// <summary>
    /// 判断满足条件的角色
    /// </summary>
    public void JugdeCondition()
    {
        for (int i = 0; i < FishIdList.Count; i++)
        {
            configInfo = LoadGameConfigDB.Instance.GetFishInfo(FishIdList[i]);
            JugdeEnum();

            if (FinishCount >= NeedFinishCount)
            {
                
                // AllRedList must be ordered by id starting at 1, so id 3 lights element 2. An id
                // larger than the list count throws ArgumentOutOfRangeException.
                AllRedList[FishIdList[i]-1].SetActive(true);
            }
        }
    }

    void JugdeEnum()
    {
        // Progress rules mirror the shop entry; an unmatched enum value keeps the previous
        // FinishCount.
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
            // Under 100 becomes 100, and 100 or more becomes 0, so 12 gives 100.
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
            // Integer division, so 8500 gives 8.
            FinishCount = PlayerAccountDB.BestLongTime / 1000;

        }
        else if (configInfo.getFishNeedEnum == GetFishNeedEnum.AllLongTime)
        {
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

        // Set after the branches so the comparison in JugdeCondition uses this fish's requirement.
        NeedFinishCount = configInfo.NeedFinishCount;
    }

    public void LoadCanGetList()
    {
        for (int i = 0; i <AllRedList.Count; i++)
        {
            AllRedList[i].SetActive(false);
        }
    }

}
