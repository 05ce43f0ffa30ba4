/*
 * Runs a repeating exit-portal cycle on timers, and FirstSetExit must be called to start it. After
 * FirstShowTime seconds a random slot is chosen, special music plays and the slot's second child
 * is destroyed. A countdown sound repeats every second from five seconds before the portal
 * appears. At ContinueTime the countdown stops, normal music returns and a portal is created under
 * the slot. InventerTime later the cycle repeats, so with the defaults the first portal opens at
 * 70 seconds and the next choice comes at 130.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetExit : MonoBehaviour
{
    public GameObject PowerEffect;
    public List<Transform> PowerList = new List<Transform>();
    public int CurrentIndex=1;
    public int FirstShowTime = 60;
    public int ContinueTime = 10;
    public int InventerTime = 60;
    public static SetExit Instence = null;

    void Awake()
    {
        Instence = this;
    }

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// 第一次生成
	public void FirstSetExit()
    {
        Invoke("SetExitNumber", FirstShowTime);
   }


    //生成出口的效果
    void SetExitNumber()
    {
        CurrentIndex = Random.Range(0, PowerList.Count);
        print(CurrentIndex);
        //播放音乐
        BgMusicController.Instence.PlaySpecailBgMusic();
        Destroy(PowerList[CurrentIndex].GetChild(1).gameObject);
        //提醒玩家出口要出来了
        Invoke("TaoShengMenDoJiShi", ContinueTime-5);
        Invoke("CreatPowerEffect", ContinueTime);
    }

    //开启传送门
    void CreatPowerEffect()
    {
        // Stops the repeating countdown started by TaoShengMenDoJiShi.
        CancelInvoke("PlayerDaoJishi");
        BgMusicController.Instence.PlayBgMusic();
        // Created in world space, then parented and zeroed locally so it sits at the slot's
        // origin.
        GameObject go=Instantiate(PowerEffect, this.transform.position, Quaternion.identity);
        go.transform.SetParent(PowerList[CurrentIndex]);
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;

        Invoke("SetExitNumber", InventerTime);//重新生成传送门
    }

    /// <summary>
    /// 开始传送门倒计时
    /// </summary>
    void TaoShengMenDoJiShi()
    {
        InvokeRepeating("PlayerDaoJishi", 0.0f, 1f);
    }

    /// <summary>
    /// 播放传送门倒计时
    /// </summary>
    void PlayerDaoJishi()
    {
        VoiceContorller.Instence.PlayTaoShengMenDaojishi();
    }
}
