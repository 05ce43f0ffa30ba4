/*
 * Shop entry button for one character. On Start it reads the table row for FishId and picks the
 * English or Chinese name, description and start-game text. On click it plays a click sound, then
 * JudgeNeed works out the player's progress toward the unlock condition and fills the shared
 * detail panel, CreatShowFish swaps the preview model, and ComperId picks which overlay the panel
 * shows. State is shared through the DragShopBg and BugFishAndShow singletons, which hold the
 * panel objects and the selected id, name, condition and count. ComperId reads FinishiCount and
 * IsNeedUrl, so JudgeNeed must run before it.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;

public class FishData : MonoBehaviour
{
    public int FishId;
    [Tooltip("获得该角色条件类型")]
    public GetFishNeedEnum getFishNeedEnum = GetFishNeedEnum.Coin;
    [Tooltip("完成次数")]
    public int FinishiCount;

    [Tooltip("总的要求")]
    public int NeedFinishCount;
    [Tooltip("主角预制体")]
    public GameObject Fishprefab;

    public Text NeedText, FinishText;

    public bool IsNeedUrl;

    Button m_Button;
    public string FinishName;
    public string Dirction;
    public string CurrentFinish;
    public string StartGame;


    public string EnStartGame = "StartGame";    
    public string ChStartGame = "开始游戏";


    DragShopBg m_DragShopBg = new DragShopBg();
    GameFishDataTableInfo configInfo = new GameFishDataTableInfo();
    List<int> ownFishID = new List<int>();
    void Start()
    {
        // The instance made by the field initializer is replaced here by the shared singleton, and
        // every other method reaches the panel objects through it.
        m_DragShopBg = DragShopBg.Instence;
        m_Button = GetComponent<Button>();
        // Clearing first leaves exactly one click handler, even if the button already had
        // listeners.
        m_Button.onClick.RemoveAllListeners();
        m_Button.onClick.AddListener(LoadFishData);

        LoadFishConfig();
    }

    void LoadFishConfig()
    {
        // Copies the condition type and required count from the config row. A SettingLaunguage of
        // 0 selects the English texts and any other value the Chinese ones.
        configInfo = LoadGameConfigDB.Instance.GetFishInfo(FishId);
        NeedFinishCount = configInfo.NeedFinishCount;
        getFishNeedEnum = configInfo.getFishNeedEnum;
        if (PlayerAccountDB.SettingLaunguage == 0)
        {
            FinishName = configInfo.EnFishName;
            Dirction = configInfo.EnDirection;
            StartGame = EnStartGame;
        }
        else
        {
            FinishName = configInfo.ChFishName;
            Dirction = configInfo.ChDirection;
            StartGame = ChStartGame;
        }

        Fishprefab = configInfo.Fishprefab;
    }

    private void LoadFishData()
    {
        VoiceContorller.Instence.PlayDiJi();

        // Order matters: JudgeNeed sets FinishiCount and IsNeedUrl, which ComperId then compares.
        JudgeNeed();
        CreatShowFish();

        ComperId();
    }

    void ComperId()
    {
        // Owned ids come from OwnFisnIdDB, whose list always contains id 1.
        ownFishID = OwnFisnIdDB.Instance.GetDict();
        BugFishAndShow.Instence.BugFishId = FishId;
        BugFishAndShow.Instence.BuyFishChName = configInfo.ChFishName;
        BugFishAndShow.Instence.StartGame = StartGame;
        // Both start controls are hidden first, so only an owned character turns them back on.
        m_DragShopBg.StartGameBtn.SetActive(false);

        m_DragShopBg.StartGame.SetActive(false);
        // There are three outcomes. An owned character shows the start controls and hides every
        // background and overlay. An unmet requirement shows NeedUrlZheZhao when IsNeedUrl is true
        // (DownPath, DownSuzi, ShareOurGame, CommentOurGame) and BugFishZheZhao otherwise. A met
        // but unowned character hides both overlays. For example, 300 coins against a need of 500
        // on a Coin character gives BugFishZheZhao.
        if (ownFishID.Contains(FishId))
        {
            m_DragShopBg.StartGameBtn.SetActive(true);
            m_DragShopBg.StartGame.SetActive(true);
            m_DragShopBg.OtherBg.SetActive(false);

            m_DragShopBg.CoinBg.SetActive(false);
            m_DragShopBg.SpecailCoinBg.SetActive(false);
            m_DragShopBg.NeedUrlZheZhao.SetActive(false);
            m_DragShopBg.BugFishZheZhao.SetActive(false);
        }
        else if(FinishiCount<NeedFinishCount)
        {
            if (IsNeedUrl)
            {
                //遮罩需要前往
                Debug.Log(IsNeedUrl);
                m_DragShopBg.BugFishZheZhao.SetActive(false);
                m_DragShopBg.NeedUrlZheZhao.SetActive(true);
            }
            else
            {
                //遮罩内购
                Debug.Log(88);
                m_DragShopBg.BugFishZheZhao.SetActive(true);
               
                m_DragShopBg.NeedUrlZheZhao.SetActive(false);
            }
        }
        else
        {
            m_DragShopBg.BugFishZheZhao.SetActive(false);
            m_DragShopBg.NeedUrlZheZhao.SetActive(false);
        }

    }

    void CreatShowFish()
    {
        // Removes the previous character's preview, spawns this one at the button's position, then
        // lets DragShopBg place it.
        Destroy(m_DragShopBg.ShowFish);
        m_DragShopBg.ShowFish = Instantiate(Fishprefab, transform.position, Quaternion.identity);
        m_DragShopBg.SetShowFishPst();
    }

    void JudgeNeed()
    {
        // Resets the panel to the generic layout with OtherBg on and both coin backgrounds off.
        // The two coin branches below switch this back.
        m_DragShopBg.ShowKuang.SetActive(true);
        m_DragShopBg.StartGame.SetActive(false);

        m_DragShopBg.CoinBg.SetActive(false);
        m_DragShopBg.SpecailCoinBg.SetActive(false);
        m_DragShopBg.OtherBg.SetActive(true);
        NeedText = m_DragShopBg.FishNeedText;
        FinishText = m_DragShopBg.CurrentFinishText;
        // Cleared so that only the three branches that build an "x/y" string show progress. For
        // the other types, ShowText writes null into the finish text.
        CurrentFinish = null;
        IsNeedUrl = false;
        if (getFishNeedEnum == GetFishNeedEnum.DownPath)
        {
            FinishiCount = TaskFinishDB.GetDownPath;
            IsNeedUrl = true;
        }
        else if (getFishNeedEnum == GetFishNeedEnum.DownSuzi)
        {
            FinishiCount = TaskFinishDB.GetDownSuZi;
            IsNeedUrl = true;

        }
        else if (getFishNeedEnum == GetFishNeedEnum.RankList)
        {
            FinishiCount = TaskFinishDB.GetRankList;
            // The stored value becomes a pass/fail number: anything under 100 becomes 100, and 100
            // or more becomes 0. So 37 gives 100 and 250 gives 0.
            if (FinishiCount >=100)
            {
                FinishiCount = 0;
            }
            else
            {
                FinishiCount = 100;
            }
        }
        else if (getFishNeedEnum == GetFishNeedEnum.SingleLongTime)
        {
            // Integer division drops the remainder, so 45999 becomes 45.
            FinishiCount = PlayerAccountDB.BestLongTime / 1000;

        }
        else if (getFishNeedEnum == GetFishNeedEnum.AllLongTime)
        {
            // Two integer divisions: 185000 becomes 185, then 3.
            FinishiCount = TaskFinishDB.GetAllLongTime / 1000 / 60;
            // With FinishiCount 3 and NeedFinishCount 10, the panel shows "3/10".
            CurrentFinish= FinishiCount + "/" + NeedFinishCount;
        }
        else if (getFishNeedEnum == GetFishNeedEnum.AllFinishTask)
        {
            FinishiCount = TaskFinishDB.GetTaskFinishCount;
            CurrentFinish = FinishiCount + "/" + NeedFinishCount;
        }
        else if (getFishNeedEnum == GetFishNeedEnum.AllLookAds)
        {
            FinishiCount = TaskFinishDB.GetLookAdCount;
            CurrentFinish = FinishiCount + "/" + NeedFinishCount;
        }
        else if (getFishNeedEnum == GetFishNeedEnum.Escape)
        {
            FinishiCount = TaskFinishDB.GetEscape;
        }
        else if (getFishNeedEnum == GetFishNeedEnum.ShareOurGame)
        {
            FinishiCount = TaskFinishDB.GetShareGame;
            IsNeedUrl = true;
        }
        else if (getFishNeedEnum == GetFishNeedEnum.CommentOurGame)
        {
            FinishiCount = TaskFinishDB.GetCommentOurGame;
            IsNeedUrl = true;
        }
        else if(getFishNeedEnum==GetFishNeedEnum.Coin)
        {
            // Coin conditions use their own background. The required amount goes into Dirction,
            // which ShowText writes to the coin need text, and FinishText is dropped so no
            // progress line is written.
            FinishiCount = PlayerAccountDB.CoinCount;
            m_DragShopBg.CoinBg.SetActive(true);

            m_DragShopBg.SpecailCoinBg.SetActive(false);
            m_DragShopBg.OtherBg.SetActive(false);
            NeedText = m_DragShopBg.NeedCoinText;
            FinishText = null;
            Dirction = configInfo.NeedFinishCount.ToString();
            CurrentFinish = NeedFinishCount.ToString();
        }
        else if(getFishNeedEnum == GetFishNeedEnum.SpecailCoin)
        {
            FinishiCount = PlayerAccountDB.SpecailCoin;
            m_DragShopBg.CoinBg.SetActive(false);
            m_DragShopBg.SpecailCoinBg.SetActive(true);
            m_DragShopBg.OtherBg.SetActive(false);
            NeedText = m_DragShopBg.NeedSpecailCoinText;
            Dirction = configInfo.NeedFinishCount.ToString();
            FinishText = null;
            CurrentFinish = NeedFinishCount.ToString();
        }


        // Publishes the condition and the required count so the buy flow and the panel can use
        // them after this click.
        BugFishAndShow.Instence.m_GetFishNeedEnum = getFishNeedEnum;
        BugFishAndShow.Instence.GetFishNeddCount = NeedFinishCount;

        m_DragShopBg.m_GetFishNeedEnum = getFishNeedEnum;

        ShowText();
    }


    void ShowText()
    {
        // Writes the name, the need text and the progress. Either Text reference may be null after
        // JudgeNeed, and a null one is skipped.
        if (m_DragShopBg != null)
        {
            m_DragShopBg.ShowKuang.SetActive(true);
            m_DragShopBg.FishNameText.text = FinishName;
            if (NeedText != null)
            {
                NeedText.text = Dirction;
            }
                
            if(FinishText!=null)
            {
                FinishText.text = CurrentFinish;
            }
        }
    }



    
}
