/*
 * Drives the fish shop screen. It holds the purchase dialog and one panel for each way of getting
 * a fish, and it handles their buttons. It also lets the player drag a background within bounds
 * that depend on the screen aspect ratio. Start sets those bounds once, and OnBeginDrag records
 * the pointer position that OnDrag then advances on each drag event. The start button reads
 * BugFishAndShow.Instence.BugFishId, so that instance must exist in the scene. The
 * m_GetFishNeedEnum field decides what tapping the locked mask does.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragShopBg : MonoBehaviour,IPointerDownHandler, IBeginDragHandler, IDragHandler
{
    public static DragShopBg Instence = null;

    [Tooltip("鱼购买框")]
    public GameObject ShowKuang;
    [Tooltip("当前主角名字文本")]
    public Text FishNameText;
    [Tooltip("不能买遮罩")]
    public GameObject BugFishZheZhao;
    [Tooltip("不能买需要跳转的遮罩")]
    public GameObject NeedUrlZheZhao;
    [Tooltip("开始游戏遮罩")]
    public GameObject StartGameBtn;
    [Tooltip("开始游戏")]
    public GameObject StartGame;
    [Tooltip("购买角色位置")]
    public Transform ShowFishTransfrom;//手机购买角色位置
    [Tooltip("购买角色")]
    public GameObject ShowFish;//购买显示角色预设

    [Tooltip("金币购买角色")]
    public GameObject CoinBg;
    [Tooltip("需要金币文本")]
    public Text NeedCoinText;
    [Tooltip("特殊金币购买角色")]
    public GameObject SpecailCoinBg;
    [Tooltip("需要特殊金币数量文本")]
    public Text NeedSpecailCoinText;
    [Tooltip("其他条件获得角色")]
    public GameObject OtherBg;
    [Tooltip("获取角色条件描述")]
    public Text FishNeedText;
    [Tooltip("获取角色条件进展文本")]
    public Text CurrentFinishText;


    /// <summary>
    /// These are drag limits in BgMove's local space, as OnDrag applies them. LeftMax caps x from
    /// above and RightMax from below, and BottemMax caps y from above and TopMax from below.
    /// </summary>
    public float LeftMax;
    public float RightMax;
    public float TopMax;
    public float BottemMax;

    private float Width;
    private float Height;

    private Vector3 MouseStartPst;
    private Vector3 Dis;
    public Transform BgMove;
    public GetFishNeedEnum m_GetFishNeedEnum = GetFishNeedEnum.Coin;

    void Awake()
    {
        Instence = this;
    }

    // Use this for initialization
    void Start()
    {
       GetScreenSize();
    }

    //生成角色方法
    public void SetShowFishPst()
    {
        // Reparents the preview character under the display anchor and resets its local position,
        // rotation and scale so it sits exactly on the anchor.
        ShowFish.transform.SetParent(ShowFishTransfrom);
        ShowFish.transform.localPosition = Vector3.zero;
        ShowFish.transform.localEulerAngles = Vector3.zero;
        ShowFish.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 设置最大拖动范围
    /// </summary>
    public void GetScreenSize()
    {   //获取屏幕大小
        Width = Screen.width;
        Height = Screen.height;
        // Height over width is rounded to one decimal. A 2160x1080 landscape screen gives 0.5, and
        // 1280x720 gives 0.5625, which rounds to 0.6. Any ratio that rounds to neither value uses
        // the last set of bounds.
        float radio = (float)System.Math.Round(Height / Width, 1);
        if (radio == 0.5f)
        {
            TopMax = -1100;
            BottemMax = 130;
            LeftMax = -121;
            RightMax = -470;
        }
        else if (radio == 0.6f)
        {
            TopMax = -1083;
            BottemMax = 123;
            LeftMax = 17;
            RightMax = -610;
        }
        else
        {
            TopMax = -970;
            BottemMax = 5;
            LeftMax = 22;
            RightMax = -615;
        }
    }

    #region 点击事件
    //退出按钮
    public void ReturnBtn()
    {
        VoiceContorller.Instence.PlayDiJi();
        SceneManager.LoadScene("Level_01");
    }

    public void TuichuKuang()
    {
        VoiceContorller.Instence.PlayDiJi();
        ShowKuang.SetActive(false);
    }

    //开始游戏按钮
    public void ClickStartBtn()
    {
        VoiceContorller.Instence.PlayDiJi();
        // The selected role is taken from the fish shown in the collection before the game scene
        // loads.
        PlayerAccountDB.SetCurrentSelectRoleGUID(BugFishAndShow.Instence.BugFishId);
        SceneManager.LoadScene("MainScene");
    }

    public void ClickZheZhao()
    {
        print(m_GetFishNeedEnum);
        VoiceContorller.Instence.PlayDiJi();
        // Each link or task kind records its task as done and hides both masks, so one tap unlocks
        // buying. Other requirement kinds only print the value and play the click.
        if (m_GetFishNeedEnum == GetFishNeedEnum.DownPath)
        {
            // Opens an external store page for this kind, then counts the task as done.
            Application.OpenURL("https://apps.example/app/other-game-a");
            TaskFinishDB.SetDowmPathCount(1);
            //跳转Path
            BugFishZheZhao.SetActive(false);
            NeedUrlZheZhao.SetActive(false);
        }
        else if (m_GetFishNeedEnum == GetFishNeedEnum.DownSuzi)
        {
            Application.OpenURL("https://apps.example/app/other-game-b");
            TaskFinishDB.SetDowmSuZiCount(1);
            BugFishZheZhao.SetActive(false);
            NeedUrlZheZhao.SetActive(false);
        }
        else if (m_GetFishNeedEnum == GetFishNeedEnum.ShareOurGame)
        {
            print("分享游戏");
            TaskFinishDB.SetShareGame(1);
            BugFishZheZhao.SetActive(false);
            NeedUrlZheZhao.SetActive(false);
        }
        else if (m_GetFishNeedEnum == GetFishNeedEnum.CommentOurGame)
        {
            print("评论游戏");
            TaskFinishDB.SetCommentOurGame(1);
            BugFishZheZhao.SetActive(false);
            NeedUrlZheZhao.SetActive(false);
        }
    }

    #endregion
    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.pointerPressRaycast.gameObject.name.Equals("Image"))
        {
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerCurrentRaycast.gameObject.name.Equals("Panel"))
        {
            // Only a drag that begins over the object named Panel sets the start point.
            MouseStartPst =Input.mousePosition;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerPressRaycast.gameObject.name.Equals("Panel"))
        {
            //1-得到拖动距离。
            Dis = Input.mousePosition - MouseStartPst;
            MouseStartPst = Input.mousePosition;
            BgMove.transform.localPosition += Dis;

            // After the move, each axis is clamped separately and z is reset to 0. For example,
            // with LeftMax 22 an x of 50 becomes 22 while y is kept.
            if (BgMove.transform.localPosition.x > LeftMax)
            {
                BgMove.transform.localPosition = new Vector3(LeftMax, BgMove.transform.localPosition.y, 0);
            }
            if (BgMove.transform.localPosition.x < RightMax)
            {
                BgMove.transform.localPosition = new Vector3(RightMax, BgMove.transform.localPosition.y, 0);
            }
            if (BgMove.transform.localPosition.y > BottemMax)
            {
                BgMove.transform.localPosition = new Vector3(BgMove.transform.localPosition.x, BottemMax, 0);
            }
            if (BgMove.transform.localPosition.y < TopMax)
            {
                BgMove.transform.localPosition = new Vector3(BgMove.transform.localPosition.x, TopMax, 0);
            }
        }
    }
}
