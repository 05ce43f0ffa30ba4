/*
 * Makes a ScrollRect act as a virtual joystick whose knob is the content rect. During a drag in a
 * started game, the knob offset is clamped to half the viewport width, normalized and multiplied
 * by m_Direction. That result is subtracted from the current player's position each frame. The
 * player starts moving only after the first drag and keeps the last direction after release. WASD
 * keys only move the knob toward fixed points and turn the player; the move direction comes from
 * drags alone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class JoyStick : ScrollRect,IPointerDownHandler
{
    /// <summary>
    /// The -1 flips the offset, and PlayerMove's subtraction flips it back, so the player moves the
    /// way the knob points.
    /// </summary>
    public int m_Direction = -1;//左右方向

    //偏移量
    private Vector3 m_OffsetVector3 = Vector3.zero;

    //获取偏移量的单位量
    private float m_ImageRadius;

    private bool m_IsDrag;

    private float m_CurHorizontal;

    private float m_CurVertical;

    private Transform m_AngleTrans;

	private Dictionary<string,Vector3> m_Dict = new Dictionary<string,Vector3>();

	private Vector3 StartPst;

	private Vector3 pst;
	private RectTransform rectTransform;

	private bool m_IsShowLog;

	public float PlayerSpeed;

	private Vector3 PlayerMoveDiec;

	private bool IsCanMove = false;
    /// <summary>
    /// Start
    /// </summary>
    protected override void Start()
    {
        base.Start();
		rectTransform = viewport.GetComponent<RectTransform> ();
        // This is the clamp radius, half the viewport width; for example, a viewport 200 wide
        // allows 100 units of knob travel.
        m_ImageRadius = viewport.sizeDelta.x * 0.5f;
		m_Dict.Add ("Top", new Vector3 (0, 50, 0));
		m_Dict.Add ("Down", new Vector3 (0, -50, 0));
		m_Dict.Add ("Left", new Vector3 (-50, 0, 0));
		m_Dict.Add ("Right", new Vector3 (50, 0, 0));
		m_Dict.Add ("TopL", new Vector3 (-30, 30, 0));
		m_Dict.Add ("TopR", new Vector3 (30, 30, 0));
		m_Dict.Add ("DownL", new Vector3 (-30, -30, 0));
		m_Dict.Add ("DownR", new Vector3 (30, -30, 0));
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        // ClampMagnitude keeps the knob within a circle of m_ImageRadius around the centre.
        content.anchoredPosition = Vector3.ClampMagnitude(content.anchoredPosition, m_ImageRadius);
        m_IsDrag = true;
		if (PlayerAccountDB.FirstPlayGame == 0) {
			GameController.Instence.FirstEnterZhiYin.SetActive (false);
			PlayerAccountDB.SetFirstPlayGame (1);
		}
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        // Release zeroes the offset but not PlayerMoveDiec, so the player keeps moving along the
        // last drag direction.
        m_OffsetVector3 = Vector3.zero;
        m_IsDrag = false;
    }

    /// <summary>
    /// 计算偏移量
    /// </summary>
    private void CalculateOffset()
    {
        m_OffsetVector3 = content.localPosition / m_ImageRadius;
        m_OffsetVector3 *= m_Direction;
    }

    /// <summary>
    /// 获取偏移量
    /// </summary>
    public Vector3 GetOffset()
    {
        // Normalizing drops the deflection size, so any drag moves the player at full speed; a
        // zero offset stays zero.
        return m_OffsetVector3.normalized;
    }

    private void Update()
    {
		if (GameController.Instence != null) {
			if (GameController.Instence.IsStart) {
				if (GameController.Instence.CurrentPlayer != null) {
					m_AngleTrans = GameController.Instence.CurrentPlayer.transform;
					PlayerSpeed = m_AngleTrans.GetComponent<GameElement> ().MoveSpeed;
					PlayerMove ();
				}

				if (m_IsDrag) {
					CalculateOffset ();
					PlayerMoveDiec = GetOffset ();
					if (!IsCanMove) {//移动一次即可移动
						IsCanMove = true;
					}
				} else {
					m_CurHorizontal = Input.GetAxis ("Horizontal");
					m_CurVertical = Input.GetAxis ("Vertical");
				}
				// While a key is held, the player turns only when an axis value reaches 0.1. The
				// axes are read only while there is no drag.
				if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.W) || Input.GetKey(KeyCode.S)) {
					if (Mathf.Abs (m_CurHorizontal) >= 0.1f || Mathf.Abs (m_CurVertical) >= 0.1f) {
						AngleLookRotation ();
					} else {
						JoyAphalDown ();
					}
				} else if (m_IsDrag) {
					JoyAphalUp ();
				} else {
					JoyAphalDown ();
				}
			}
		}
		// These moves run whether or not the game has started. Each step is 10 units per frame,
		// and the diagonal targets such as (-30, 30) for W+A run after the single-key steps.
		if (Input.GetKey (KeyCode.W)) {
			content.localPosition = Vector3.MoveTowards (content.localPosition, m_Dict["Top"], 10f);
		}
		if (Input.GetKey (KeyCode.S)) {
			content.localPosition = Vector3.MoveTowards (content.localPosition, m_Dict["Down"], 10f);
		}
		if (Input.GetKey (KeyCode.A)) {
			content.localPosition = Vector3.MoveTowards (content.localPosition, m_Dict["Left"], 10f);
		}

		if (Input.GetKey (KeyCode.D)) {
			content.localPosition = Vector3.MoveTowards (content.localPosition, m_Dict["Right"], 10f);
		}

		if (Input.GetKey (KeyCode.W) && Input.GetKey (KeyCode.A)) {
			content.localPosition = Vector3.MoveTowards (content.localPosition, m_Dict["TopL"], 10f);
		}

		if (Input.GetKey (KeyCode.S) && Input.GetKey (KeyCode.D)) {
			content.localPosition = Vector3.MoveTowards (content.localPosition, m_Dict["DownR"], 10f);
		}

		if (Input.GetKey (KeyCode.A) && Input.GetKey (KeyCode.S)) {
			content.localPosition = Vector3.MoveTowards (content.localPosition, m_Dict["DownL"], 10f);
		}

		if (Input.GetKey (KeyCode.D) && Input.GetKey (KeyCode.W)) {
			content.localPosition = Vector3.MoveTowards (content.localPosition, m_Dict["TopR"], 10f);
		}
		
    }

	private void AngleLookRotation()
	{
		if (m_AngleTrans == null) {
			return;
		}
		// This is the vector from the knob to the viewport centre. A knob left of centre gives an
		// angle within -90 to 90 and yaw 0; a knob to the right gives yaw 180.
		Vector3 offsetPosi = viewport.position - content.position;
		float degree = Mathf.Atan2 (offsetPosi.y, offsetPosi.x) * Mathf.Rad2Deg;
		if (((degree <= 90) && (degree >= -90))) {
			degree = 0;
		} else {
			degree = 180;
		}
		m_AngleTrans.localEulerAngles = new Vector3 (0, degree, 0);
	}

	private void PlayerMove()
	{
		// IsCanMove turns true on the first drag and nothing here sets it back.
		if (IsCanMove) {
			m_AngleTrans.transform.position -= PlayerMoveDiec * Time.deltaTime * PlayerSpeed;
			if (m_IsDrag) {
				AngleLookRotation ();
			}
		}
	}

	private void KeepRun()
	{
		m_AngleTrans.transform.position -= m_AngleTrans.transform.right * Time.deltaTime * PlayerSpeed;
	}

	private void JoyAphalDown()
	{
	}

	private void JoyAphalUp()
	{
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Sets the viewport rect's position to Input.mousePosition, which is in screen pixels, so
		// the joystick base moves to the press point.
		pst = Input.mousePosition;
		rectTransform.position = pst;
	}
}
