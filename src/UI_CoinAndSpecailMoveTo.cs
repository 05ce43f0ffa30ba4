/*
 * Flies a collected coin or special coin toward its counter in the game UI. On arrival it adds one
 * to the matching account total, refreshes the shown number and destroys itself.
 */
using UnityEngine;

public class UI_CoinAndSpecailMoveTo : MonoBehaviour
{
    public Transform Target;
    public bool IsCoin = true;
    public int speed = 5;
    void Start()
    {
        
        if(IsCoin)
        {
            // The target is chosen once in Start, so IsCoin must be set before the object's first
            // frame.
            Target = GameController.Instence.CoinObj;
        }
        else
        {
            Target = GameController.Instence.SpecailObj;
        }
    }

    void Update()
    {
        if(GameController.Instence!=null)
        {
            // MoveTowards steps at most speed times the frame time and never overshoots, so the
            // 0.2 distance check is eventually reached.
            transform.position = Vector3.MoveTowards(transform.position, Target.position, speed * Time.deltaTime);

            if (Vector3.Distance(transform.position, Target.position) <= 0.2f)
            {
                if (IsCoin)
                {
                    PlayerAccountDB.AddCoin(1);
                    UI_GamePage.Instence.ShowCoin(PlayerAccountDB.CoinCount);
                }
                else
                {
                    PlayerAccountDB.AddSpecail(1);
                    UI_GamePage.Instence.ShowSpecailCoin(PlayerAccountDB.SpecailCoin);
                }


                Destroy(gameObject);
            }
        }
  
    }
}
