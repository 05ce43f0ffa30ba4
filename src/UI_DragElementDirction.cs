/*
 * Vertical drag scrolling for a guide panel. A drag that starts on an object named "DragBg" moves
 * BgMove up or down by the pointer's frame-to-frame y change, clamped between TopMax and
 * BottemMax. Those limits are picked from the screen's height-to-width ratio. The class also holds
 * button handlers that leave the guide.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class UI_DragElementDirction : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    public GameObject ZhiNanObj;
    public GameObject ZhiNanPanel;
    public GameObject SetBgObj;
    public float TopMax;
    public float BottemMax;
    void Start()
    {
        GetScreenSize();
    }

    /// <summary>
    /// 获取当前手机的宽高
    /// </summary>
    public void GetScreenSize()
    {
        Width = Screen.width;
        Height = Screen.height;

        // Height over width is rounded to one decimal: 1080 over 2160 gives 0.5, and 1080 over
        // 1920 (0.5625) gives 0.6. Both of these ratios get the same limits, and any other ratio
        // gets the else values.
        float HtoWdis = (float)System.Math.Round(Height / Width, 1);
        if (HtoWdis == 0.5f)
        {
            //16:8或16:9
            TopMax = 17;
            BottemMax = 645;
        }
        else if(HtoWdis == 0.6f)
        {
            //16:10
            TopMax = 17;
            BottemMax = 645;
        }
        else
        {
            TopMax = 151;
            BottemMax = 514 + 30;
        }
    }

    float Width;
    float Height;
    Vector3 MouseStartPst;
    float Dis;
    public RectTransform BgMove;

    /// <summary>
    /// 出去时间
    /// </summary>
    public void TuiChuClick()
    {
        UI_GamePage.Instence.PlayZhiNanAnimator();
        VoiceContorller.Instence.PlayDiJi();
        UI_GamePage.Instence.ShowPanel.SetActive(true);
    }

    public void ShouYeTuiChuClick()
    {
        ZhiNanPanel.SetActive(false);
        SetBgObj.SetActive(true);
        VoiceContorller.Instence.PlayDiJi();
    }

    /// <summary>
    /// 开始拖拽时候
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerCurrentRaycast.gameObject.name.Equals("DragBg"))
        {
            // Stores the start point that OnDrag measures its first delta from.
            MouseStartPst = Input.mousePosition;
        }
    }



    /// <summary>
    /// 拖拽时
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        // Uses the press raycast, so the drag keeps working after the pointer leaves DragBg.
        if (eventData.pointerPressRaycast.gameObject.name.Equals("DragBg"))
        {
            // The delta is in screen pixels and is added unscaled to the local position. Resetting
            // the start point makes each call move only by the change since the previous call.
            Dis = (Input.mousePosition.y - MouseStartPst.y);
            MouseStartPst = Input.mousePosition;
            BgMove.localPosition += BgMove.transform.up * Dis;

            // Clamping also resets z to 0.
            if (BgMove.localPosition.y > BottemMax)
            {
                BgMove.localPosition = new Vector3(BgMove.localPosition.x, BottemMax, 0);
            }

            if (BgMove.localPosition.y < TopMax)
            {
                BgMove.localPosition = new Vector3(BgMove.localPosition.x, TopMax, 0);
            }
        }
    }

}
