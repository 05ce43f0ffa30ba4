/*
 * Runs the fish collection screen and records unlocks. On start it loads the saved owned ids and
 * gives each matching entry the lit material. A click on the buy button appends the current
 * BugFishId, saves the list, relights the entries, switches the shop panels to the start-game
 * state and deducts the configured cost. The list field is filled by ShowFishLight in Start, so a
 * later click appends to the saved ids instead of an empty list. A static instance set in Awake
 * lets the shop panel read BugFishId when the game starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class BugFishAndShow : MonoBehaviour {

    public static BugFishAndShow Instence = null;
    public GetFishNeedEnum m_GetFishNeedEnum = GetFishNeedEnum.Coin;
    public Material LightMaterial;
    public Material AnMaterial;
    public SkeletonGraphic SkeletonGraphic;
    public List<SkeletonGraphic> FishList = new List<SkeletonGraphic>();
    public int BugFishId;

    public string StartGame;
    public string BuyFishChName;
    public int GetFishNeddCount;

    private List<int> ownFishID = new List<int>();
    void Awake()
    {
        Instence = this;
    }

    // Use this for initialization
    void Start ()
    {
        ShowFishLight();

    }

    void Update()
    {
        // Space clears both saved id stores, and Q writes fixed task-progress values.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            OwnFisnIdDB.Instance.ClearAll();
            CanGetFishDB.Instance.ClearAll();
        }
        if(Input.GetKeyDown(KeyCode.Q))
        {
            TaskFinishDB.SetEscape(1);
            TaskFinishDB.SetAllLongTime(1000);
            TaskFinishDB.SetCommentOurGame(1);
            TaskFinishDB.SetLookAdCount(5);
            
        }
    }

    //展示颜色
    public void ShowAllFish()
    {
        for (int i = 0; i < FishList.Count; i++)
        {
            FishList[i].material = LightMaterial;
        }

    }

    //点亮图鉴方法
    public void ShowFishLight()
    {
        //得到保存过的图鉴数量
        ownFishID= OwnFisnIdDB.Instance.GetDict();
        for (int i = 0; i < ownFishID.Count; i++)
        {
            // Saved ids start at 1, so id 3 lights FishList[2].
            FishList[ownFishID[i]-1].material = LightMaterial;
        }
    }

    //点击图片时
    public void OnClickBug()
    {
        VoiceContorller.Instence.PlayDiJi();
        //记录当前图鉴ID
        ownFishID.Add(BugFishId);
        OwnFisnIdDB.Instance.SaveId(ownFishID);
        //展示图鉴
        ShowFishLight();
        DragShopBg.Instence.StartGame.SetActive(true);
        DragShopBg.Instence.StartGameBtn.SetActive(true);
        DragShopBg.Instence.OtherBg.SetActive(false);
        DragShopBg.Instence.CoinBg.SetActive(false);
        DragShopBg.Instence.SpecailCoinBg.SetActive(false);
        JugdeCanGetFishRedShow.Instence.RemoveOwnId();
        //计算支付金币的数量
        if (m_GetFishNeedEnum == GetFishNeedEnum.Coin)
        {
            // The Coin kind spends GetFishNeddCount coins and logs a purchase event keyed by the
            // fish id. The SpecailCoin kind below does the same with the other currency, and any
            // other kind spends nothing.
            PlayerAccountDB.DownCoin(GetFishNeddCount);
            Umeng.GA.Buy(BugFishId+"", 1, GetFishNeddCount);
        }
        else if (m_GetFishNeedEnum == GetFishNeedEnum.SpecailCoin)
        {
            PlayerAccountDB.DownSpecail(GetFishNeddCount);
            Umeng.GA.Buy(BugFishId + "", 1, GetFishNeddCount);
        }
    }
}
