/*
 * Makes an object chase the current player. Each frame it takes GameController's current player,
 * faces it by mirroring on the y axis and moves part of the remaining distance toward it. It then
 * casts a short 3D ray along its up axis.
 */
using UnityEngine;

public class PursuitPlayer : MonoBehaviour
{
    public float speed;
    public Transform Player;//追踪对象

    private Ray m_AttackRay;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (GameController.Instence.CurrentPlayer!=null)
        {
            // Keeps the last target when no current player is set.
            Player = GameController.Instence.CurrentPlayer.transform;
        }
        if (Player != null)
        {
            //通过怪物和英雄位置关系将怪物进行y轴旋转。
            Vector3 offset = this.transform.position - Player.transform.position;
            float AngleY = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
            // An angle within ±90 means this object is right of the player, so it is not mirrored;
            // an offset of (3, 0) gives 0. When it is left of the player, it turns 180.
            if (AngleY <= 90 && AngleY >= -90)
            {
                AngleY = 0;
            }
            else
            {
                AngleY = 180;
            }
            this.transform.localEulerAngles = new Vector3(0, AngleY, 0);
            // The Lerp factor is speed times frame time, so it covers a share of the gap. For
            // example, speed 2 at 0.02 s covers 4 percent, slowing as it closes.
            this.transform.position = Vector3.Lerp(this.transform.position, Player.transform.position, speed * Time.deltaTime);


            //绘制射线
            CastAttackRay();
        }
    }

    public void CastAttackRay()
    {
        m_AttackRay =new Ray(this.transform.position, this.transform.up * 2);
        //绘制射线
        Debug.DrawLine(m_AttackRay.origin, m_AttackRay.GetPoint(2), Color.blue, 1.0f);
        //创建射线碰撞信息保存对象
        RaycastHit hit;
        int MonsterLayerMask = 0;
        // This mask selects only layer 2.
        MonsterLayerMask = 1 << 2;

        // Tests up to 2 units along transform.up against that layer.
        if (Physics.Raycast(m_AttackRay, out hit, 2, MonsterLayerMask))//射线碰撞检测
        {
            Debug.Log(969);
        }
    }
}
