/*
 * Moves the current player toward the touch point. Pointer down and drag store the screen-space
 * vector from the player to the pointer. In each frame of a started game, the player moves along
 * that vector at its GameElement MoveSpeed and turns to face left or right. Releasing the pointer
 * keeps the stored vector, so the player keeps moving that way. On the first game, lifting the
 * finger or starting a drag hides the first-play guide and records that it was seen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ImputDownFigerToPlayerMove : MonoBehaviour,  IPointerDownHandler, IDragHandler,IPointerUpHandler,IBeginDragHandler {


	private Transform m_AngleTrans;
	public float PlayerSpeed;
	public Vector3 PlayerMoveDiec;

	public bool IsUp = true;

	private Vector3 ImputPst;

	private Vector3 Dirction;
	void Start () {
		IsUp = true;
	}
	void Update () {
		if (GameController.Instence != null) {
			if (GameController.Instence.IsStart) {
				if (GameController.Instence.CurrentPlayer != null) {
					m_AngleTrans = GameController.Instence.CurrentPlayer.transform;
					// The target and speed are read every frame, so a change of CurrentPlayer
					// takes effect at once.
					PlayerSpeed = m_AngleTrans.GetComponent<GameElement>().MoveSpeed;
					PlayerMove ();
				}
				AngleLookRotation ();
			}
		}
	}

	private void PlayerMove()
	{
		// Normalizing keeps the speed the same at any finger distance. A zero Dirction stays zero,
		// so nothing moves before the first touch.
		m_AngleTrans.transform.position += Dirction.normalized * Time.deltaTime * PlayerSpeed;
	}

	private void AngleLookRotation()
	{
		if (IsUp == false) {
			if (m_AngleTrans == null) {
				return;
			}
			Vector3 offsetPosi = Dirction;
			// Abs folds the angle into the 0 to 180 range. Above 90, with the pointer to the left,
			// sets yaw 0; otherwise the yaw is 180. For example, a pointer straight above gives 90
			// and yaw 180.
			float degree = Mathf.Abs (Mathf.Atan2 (offsetPosi.y, offsetPosi.x) * Mathf.Rad2Deg);
			if (degree > 90) {
				degree = 0;
				m_AngleTrans.localEulerAngles = new Vector3 (0, degree, 0);
			} else {
				degree = 180;
				m_AngleTrans.localEulerAngles = new Vector3 (0, degree, 0);
			}
		}
	}
	public void OnDrag (PointerEventData eventData)
	{
		// m_AngleTrans is set by Update during a started game; before that the drag does nothing.
		if (m_AngleTrans == null)
			return;
		ImputPst = Input.mousePosition;
		// The player position is converted to screen space so that both points are in pixels.
		PlayerMoveDiec = Camera.main.WorldToScreenPoint (m_AngleTrans.position);
		Dirction = ImputPst - PlayerMoveDiec;
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		// Once pressed, this stays false, so the rotation follows Dirction every frame from then
		// on.
		IsUp = false;
		if (m_AngleTrans == null)
			return;
		ImputPst = Input.mousePosition;
		PlayerMoveDiec = Camera.main.WorldToScreenPoint (m_AngleTrans.position);
		Dirction = ImputPst - PlayerMoveDiec;
	}
	public void OnPointerUp (PointerEventData eventData)
	{
		if (PlayerAccountDB.FirstPlayGame == 0) {
			GameController.Instence.FirstEnterZhiYin.SetActive (false);
			PlayerAccountDB.SetFirstPlayGame (1);
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (PlayerAccountDB.FirstPlayGame == 0) {
			GameController.Instence.FirstEnterZhiYin.SetActive (false);
			PlayerAccountDB.SetFirstPlayGame (1);
		}
	}
}
