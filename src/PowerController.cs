/*
 * Moves an electric effect between slot transforms on a timer. Every IntervalTime seconds it picks
 * a random slot index different from the previous one and moves that slot's second child under the
 * previous slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerController : MonoBehaviour
{
    public Transform ChiocePowerEffect;
    public int IntervalTime = 1;
    public int PowerEffectCount=9;
    public List<Transform> PowerList = new List<Transform>();
    public int LastIndex = 1;
    public int CurrentIndex = 1;
	// Use this for initialization
	void Start ()
    {
        // Starts from the last slot, so the first pick avoids it.
        LastIndex = PowerList.Count-1;
        Invoke("ChangePowerEffectPst", 0f);
	}
	
    //改变效果和UI位置
    public void ChangePowerEffectPst()
    {
        CurrentIndex = Random.Range(0,PowerEffectCount);
        // A repeated index steps by one so it always differs. For example, last 4 with a roll of 4
        // gives 3, and last 0 with a roll of 0 gives 1.
        if (CurrentIndex == LastIndex)
        {
            if (CurrentIndex == 0)
            {
                CurrentIndex++;
            }
            else
            {
                CurrentIndex--;
            }
        }

        // Child index 1 is moved and centred, so each slot needs at least two children.
        ChiocePowerEffect = PowerList[CurrentIndex].GetChild(1);
        ChiocePowerEffect.SetParent(PowerList[LastIndex]);
        ChiocePowerEffect.localPosition = Vector3.zero;
        LastIndex = CurrentIndex;
        Invoke("ChangePowerEffectPst",IntervalTime);
    }
}
