/*
 * Runs the game-over screen. On Start it reads the last run's times and balances from
 * PlayerAccountDB, plays the win or lose result, saves a new best time, fills the texts and puts
 * the task panel in one of four layouts. Rewards go through one shared counter, AwardCoin:
 * CreatAward queues a payout, and AddCoin drains it one unit per tick, paying coins or, while
 * IsCoin is false, special coins. Each ad button records the reward it asked for in adEnum, and
 * the ad-result listener added in Start pays that reward and then resets adEnum to None. While
 * TaskCannEW is 0, a task countdown text refreshes once a second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Umeng;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {
	/// <summary>
	/// Awake sets this to the latest instance.
	/// </summary>
	public static GameOver Instence = null;
	[Tooltip("最高时长文本")]
	public Text BestText;

	[Tooltip("最高时长")]
	public int BestTime;

	[Tooltip("当局时长文本")]
	public Text CurrentTimeText;

	[Tooltip("当局游戏时长，毫秒")]
	public int CurrentTime;

	[Tooltip("一般金币数量")]
	public int CoinCount;

	[Tooltip("金币文本")]
	public Text CoinText;

	[Tooltip("特殊金币数量")]
	public int SpecailCoinCount;

	[Tooltip("特殊金币文本")]
	public Text SpecailCoinText;

	[Tooltip("奖励金币数")]
	public int AwardCoin;

	[Tooltip("奖励文本")]
	public Text AwardText;

	public Text DaoJiShiText;

	[Tooltip("看广告加金币")]
	public GameObject LookAdAddCoinObj;

	public GameObject m_PaiHangBang;
	/// <summary>
	/// CreatAward picks from this list by index: 0 for the ad coin payout, 1 for the task reward
	/// and 2 for the win reward, so the list needs at least three entries.
	/// </summary>
	public List<GameObject> AddCoinAndSpecailPrafabs = new List<GameObject>();

	public Transform CoinObj;
	public Transform SpecailObj;
	public Transform m_Canvas;
	public GameObject TaskTextObj;

	public GameObject DoubleAwardObj;
	public GameObject GetAwargObj;
	public GameObject JingDuObj;
	public GameObject LoseObj;
	public GameObject GotAwardObj;

	public GameObject NewTimeLong;

	public GameObject ShareObject;

	public GameObject NewFishCanGet;

	public GameObject TaoShengJiangliKuang;

	public GameObject AwardFishObj;

	public GameObject AwardSpecailCoinObj;
	void Awake () {
		Instence = this;
	}

	/// <summary>
	/// Chooses what AddCoin pays: coins when true, special coins when false.
	/// </summary>
	public bool IsCoin = true;

	/// <summary>
	/// Holds the reward the pending ad pays when its result arrives, and is None between ads.
	/// </summary>
	public AdEnum adEnum;

	// Use this for initialization
	void Start () {
		
		SetOverValue ();

		// If no GooglePlayTest instance exists, the leaderboard button keeps the state it has in
		// the scene.
		if (GooglePlayTest.Instence != null) {
			if (GooglePlayTest.Instence.isGooglePlay)
				m_PaiHangBang.SetActive (true);
			else
				m_PaiHangBang.SetActive (false);
		}
		SystemCommonEvent.Instance.GameUnityADEvent.AddListener (OnEvent_ShowAD_Click);
	}

	void OnEvent_ShowAD_Click(ShowResult arg0)
	{
		// A skipped ad pays the same as a finished one. Any other result pays nothing, but it
		// still refreshes the coin text and clears adEnum.
		if (arg0 == ShowResult.Finished || arg0 == ShowResult.Skipped) {
			print ("广告完成");
			TaskFinishDB.SetLookAdCount (1);
			if (adEnum == AdEnum.AddCoin) {
				LookAdAddCoinObj.SetActive (false);
				AddLeftSpecail ();
				// Range with ints excludes the upper bound, so the ad pays 5 to 10 coins.
				AwardCoin += UnityEngine.Random.Range (5, 11);
				CreatAward (0);
			} else if (adEnum == AdEnum.OneMore) {

			} else if (adEnum == AdEnum.FinishTaskAward) {
				// This repeats GetSingleAward's payout, but it ends on the claimed-award panel
				// instead of the double-award panel, and it restarts the countdown.
				AddLeftSpecail ();
				AwardCoin += PlayerAccountDB.GetCurrentTaskAwardCoin;
				CreatAward (1);
				JingDuObj.SetActive (false);
				DoubleAwardObj.SetActive (false);
				GetAwargObj.SetActive (false);
				LoseObj.SetActive (false);
				GotAwardObj.SetActive (true);
				TaskTextObj.SetActive (false);
				JugdeTaskFlash ();
			}
		}
		// The drip that CreatAward starts waits 0.8 s, so this text shows the balance from before
		// the ad's coins are paid.
		CoinCount = PlayerAccountDB.CoinCount;
		CoinText.text = CoinCount.ToString ();
		// The kind is cleared on every result, so a later ad result that comes without a button
		// press pays nothing.
		adEnum = AdEnum.None;
	}

	private void SetOverValue()
	{
		// The win payout queued here starts 0.8 s later, so the balances read below are the ones
		// from before it.
		TaoShengJiangLi ();
		BestTime = PlayerAccountDB.BestLongTime;
		CurrentTime = PlayerAccountDB.CurrentLongTime;
		CoinCount = PlayerAccountDB.CoinCount;
		SpecailCoinCount = PlayerAccountDB.SpecailCoin;
		Debug.Log (PlayerAccountDB.PlayerDieCount);
		// The forced ad is requested when the death count is 0, 4, 8, 12 and so on. It is of the
		// OneMore kind, so it pays nothing.
		if (PlayerAccountDB.PlayerDieCount % 4 == 0) {
			LookAdOneMoreClick ();
			Debug.Log ("强制广告");
		}
		ShowNewTimeCard ();
		ShowText ();
	}

	private void ShowNewTimeCard()
	{
		// The comparison is strict, so a time equal to the best shows neither the new-record card
		// nor the share button.
		if (BestTime < CurrentTime) {
			BestTime = CurrentTime;
			PlayerAccountDB.SetBestLongTime (PlayerAccountDB.CurrentLongTime);
			if (GooglePlayTest.Instence != null) {
				// The leaderboard gets whole seconds; for example, 83456 ms submits 83.
				GooglePlayTest.Instence.SetBestScore (BestTime / 1000);
			}
			NewTimeLong.SetActive (true);
			ShareObject.SetActive (true);
		} else {
			NewTimeLong.SetActive (false);
			ShareObject.SetActive (false);
		}
	}

	private void ShowText()
	{
		SetTimeStyle (BestTime, BestText);
		SetTimeStyle (CurrentTime, CurrentTimeText);
		CoinText.text = CoinCount.ToString ();
		SpecailCoinText.text = SpecailCoinCount.ToString ();
		JudgeTask ();
		DoubleAwardObj.SetActive (false);
		// This is public because an ad task reward restarts the countdown through it.
		JugdeTaskFlash ();
	}

	public void JugdeTaskFlash()
	{
		// Cancelling first keeps a single one-second repeat when this method runs more than once.
		CancelInvoke ("TaskDaoJishi");
		if (PlayerAccountDB.TaskCannEW == 0)
			InvokeRepeating ("TaskDaoJishi", 0f, 1f);
	}

	private void TaskDaoJishi()
	{
		string str = string.Empty;
		// This is the number of seconds left. At zero or less the task is stored as renewable and
		// finished and the text shows 00:00:00; the repeat is not cancelled here.
		int daojishi = PlayerTimeCtrl.Instace.GetTaskFlashdown ();
		if (daojishi <= 0) {
			PlayerAccountDB.SetTaskCannEW (1);
			PlayerAccountDB.SetCurrentTaskFinish (1);
			str = "00:00:00";
		} else {
			// Minutes and seconds are each padded to two digits. For example, 125 s gives min 2
			// and sec 5, shown as 00:02:05, and 725 s gives 00:12:05. The hour field is always the
			// literal 00.
			int min = daojishi / 60;
			int sec = daojishi % 60;
			if (min < 10 || sec < 10) {
				if (min < 10 && sec < 10)
					str = "00:0" + min + ":0" + sec;
				else if (min < 10)
					str = "00:0" + min + ":" + sec;
				else {
					str = "00:" + min + ":0" + sec;
				}
			} else {
				str = "00:" + min + ":" + sec;
			}
		}
		DaoJiShiText.text = str;
	}

	private void JudgeTask()
	{
		// The method starts from the in-progress layout, and the branches below pick one of four
		// layouts.
		GotAwardObj.SetActive (false);
		TaskTextObj.SetActive (true);
		GameTaskDataTableInfo gati = LoadGameConfigDB.Instance.GetTaskInfo (PlayerAccountDB.TaskId);
		// A language setting of 0 shows EnDirection; any other value shows ChDirection.
		if (PlayerAccountDB.SettingLaunguage == 0) {
			TaskText.text = gati.EnDirection;
		} else {
			TaskText.text = gati.ChDirection;
		}
		// For a finished task, AGetAward 1 shows the claim button; any other value shows the
		// already-claimed panel and hides the task text.
		if (PlayerAccountDB.CurrentTaskFinish == 1) {
			if (PlayerAccountDB.AGetAward == 1) {//显示可以领取奖励
				
				JingDuObj.SetActive (false);
				DoubleAwardObj.SetActive (false);
				GetAwargObj.SetActive (true);
				LoseObj.SetActive (false);
				TaskTextObj.SetActive (true);
				GotAwardObj.SetActive (false);
			} else {
				JingDuObj.SetActive (false);
				DoubleAwardObj.SetActive (false);
				GetAwargObj.SetActive (false);
				LoseObj.SetActive (false);
				TaskTextObj.SetActive (false);
				GotAwardObj.SetActive (true);
			}
		} else {
			// For an unfinished task, counted tasks (IsNeedSave) show progress as saved count over
			// needed count, for example 3/5; other tasks show the lose panel.
			if (gati.IsNeedSave) {
				JingDuObj.SetActive (true);
				DoubleAwardObj.SetActive (false);
				GetAwargObj.SetActive (false);
				LoseObj.SetActive (false);
				TaskTextObj.SetActive (true);
				GotAwardObj.SetActive (false);
				JingDuText.text = PlayerAccountDB.CurrentTaskFinishCount + "/" + gati.NeedFinishCount;

			} else {
				JingDuObj.SetActive (false);
				DoubleAwardObj.SetActive (false);
				GetAwargObj.SetActive (false);
				LoseObj.SetActive (true);
				TaskTextObj.SetActive (true);
				GotAwardObj.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Formats milliseconds as minutes:seconds:milliseconds. There is no hour field, so 100 or more
	/// minutes print with all their digits.
	/// </summary>
	private void SetTimeStyle(int timer,Text timertext)
	{
		string min = "00";
		string sec = "00";
		string mils = "00";
		// For example, 83456 ms gives 01:23:456, and 5 ms shows as "005".
		if ((((timer / 1000) / 60) < 10)) {
			min = "0" + timer / 1000 / 60;
		} else {
			min = (timer / 1000 / 60).ToString ();
		}
		// The seconds part first subtracts the whole minutes in ms; for example, 83456 - 1*60000 =
		// 23456, and 23456 / 1000 gives 23.
		if (((timer - timer/1000/60*1000*60) / 1000) < 10) {
			sec = "0" + (timer - timer/1000/60*1000*60) / 1000;
		} else {
			sec = ((timer -timer/1000/60*1000*60)/1000).ToString ();
		}
		mils = (timer % 1000).ToString ("000");
		timertext.text = min + ":" + sec + ":" + mils;
	}

	public Text JingDuText;

	public Text TaskText;

	//创建金币
	public void CreatAward(int index)
	{
		// Spawns the effect here, reparents it to the canvas, anchors it across the canvas and
		// queues the payout. A caller may set AwardCoin after this call, as the win reward does,
		// because AddCoin only reads the counter once it ticks. The effect is destroyed after 5 s.
		GameObject creatCoin = Instantiate (AddCoinAndSpecailPrafabs [index], transform.position, Quaternion.identity);
		creatCoin.transform.SetParent (m_Canvas);
		RectTransform trt = creatCoin.GetComponent<RectTransform>();
		trt.SetInsetAndSizeFromParentEdge (RectTransform.Edge.Top, 0, 0);
		trt.SetInsetAndSizeFromParentEdge (RectTransform.Edge.Left,0, 0); 
		trt.anchorMin = Vector2.zero;   
		trt.anchorMax = Vector2.one; 
		creatCoin.transform.localScale = Vector3.one;
		AddAllCoin ();
		Destroy (creatCoin,5f);
	}

	//播放奖励效果
	private void TaoShengJiangLi()
	{
		// A result of 0 is a loss, with the lose sound and no reward frame. Any other value is a
		// win: more than one win pays 30 special coins, and otherwise the fish reward panel shows.
		if (PlayerAccountDB.GetGameWinOrLose == 0) {//失败
			VoiceContorller.Instence.PlayBianPangOrLose ();
			TaoShengJiangliKuang.SetActive (false);
		} else {//胜利
			VoiceContorller.Instence.PlayBianShouOrWin ();
			TaoShengJiangliKuang.SetActive (true);
			if (PlayerAccountDB.GetWinCount > 1) {
				CreatAward (2);
				AwardCoin = 30;
				// The 30 drip in as special coins; AddCoin sets IsCoin back when the drip ends, and a
				// coin payout that starts before then credits the special coins left at once.
				IsCoin = false;
				AwardSpecailCoinObj.SetActive (true);
				AwardFishObj.SetActive (false);
			} else {
				AwardSpecailCoinObj.SetActive (false);
				AwardFishObj.SetActive (true);
			}
		}
	}

	public void RankListClick()
	{
		VoiceContorller.Instence.PlayDiJi ();
		Debug.Log ("查看排行榜");
		if (GooglePlayTest.Instence != null) {
			GooglePlayTest.Instence.ShowLeaderBoaed ();
		}
	}

	public string ShareDirc;

	public string Title;

	public void ShareClick()
	{
		VoiceContorller.Instence.PlayDiJi ();
		Umeng.Analytics.Event("ShareScore");
		// The shared text carries the best time in whole seconds. Language setting 1 uses the
		// Chinese text; any other value uses the English one.
		if (PlayerAccountDB.SettingLaunguage == 1) {
			ShareDirc = "我在《海底逃亡》中走位风骚，成功躲开重重危机，生存时间超过了" + BestTime/1000 + "s ，快来挑战我吧！";
			Title = "海底逃亡";
		} else {
			ShareDirc = "I have survived more than " + BestTime/1000 +"s in <Running Fish> games! Welcome everyone to challenge";
			Title = "RunningFish";
		}
		Demo.Instence.SharSdkButtonOnclick (ShareDirc, Title);
	}

	public void ReturnMainClick()
	{
		VoiceContorller.Instence.PlayDiJi ();
		SceneManager.LoadScene ("Level_01");
	}

	//进入到鱼缸界面
	public void FishBoxClick()
	{
		VoiceContorller.Instence.PlayDiJi ();
		SceneManager.LoadScene ("Level_Shop");
	}

	//查看广告加金币
	public void LookAdAddCoin()
	{
		VoiceContorller.Instence.PlayDiJi ();
		// If no ad manager exists, the click only plays the sound and logs, and adEnum stays
		// unchanged.
		if (FyberUIManger.Instance != null) {
			Umeng.Analytics.Event ("LookAd");
			Umeng.Analytics.Event ("AllLookAd");
			adEnum = AdEnum.AddCoin;
			Debug.Log ("广告准备");
			FyberUIManger.Instance.InterstitialAdsOnclick ();
		}
		Debug.Log ("看广告加金币");
	}

	//看广告再来一局
	public void LookAdOneMoreClick()
	{
		// SetOverValue calls this without a click, so it plays no click sound.
		if (FyberUIManger.Instance != null) {
			adEnum = AdEnum.OneMore;
			FyberUIManger.Instance.InterstitialAdsOnclick ();
			Umeng.Analytics.Event ("Ad");
			Umeng.Analytics.Event ("AllLookAd");
		}
	}

	public void OneMoreClick()
	{
		VoiceContorller.Instence.PlayDiJi ();
		SceneManager.LoadScene ("MainScene");
	}

	public void LookAdGetDouble()
	{
		VoiceContorller.Instence.PlayDiJi ();
		if(FyberUIManger.Instance != null)
		{
			adEnum = AdEnum.FinishTaskAward;
			FyberUIManger.Instance.InterstitialAdsOnclick();
			Umeng.Analytics.Event("DoubleAds");
			Umeng.Analytics.Event ("AllLookAd");
		}
	}

	public void GetSingleAward()
	{
		VoiceContorller.Instence.PlayDiJi ();
		// Pays the task reward once, marks it claimed by setting AGetAward to 0, and shows the
		// double-award panel in place of the claim button.
		AddLeftSpecail ();
		AwardCoin += PlayerAccountDB.GetCurrentTaskAwardCoin;
		CreatAward (1);
		PlayerAccountDB.SetAGetAward (0); 
		JingDuObj.SetActive (false);
		DoubleAwardObj.SetActive (true);
		GetAwargObj.SetActive (false);
		LoseObj.SetActive (false);
	}

	public void AddAllCoin()
	{
		// The payout starts 0.8 s after the call. Each call schedules its own start, and each
		// start restarts the single drip, so the amounts still merge into one drip.
		Invoke ("AddCoinAdSucc", 0.8f);
	}

	public void AddCoin()
	{
		// Pays one unit every 0.1 s until AwardCoin is spent, so 10 coins take about 1 s. It then
		// cancels its own repeat, and the next payout is in coins again.
		if (AwardCoin > 0) {
			if (IsCoin) {
				PlayerAccountDB.AddCoin (1);
				CoinText.text = PlayerAccountDB.CoinCount.ToString ();
				AwardCoin--;
				VoiceContorller.Instence.PlayCoin ();
			} else {
				PlayerAccountDB.AddSpecail (1);
				SpecailCoinText.text = PlayerAccountDB.SpecailCoin.ToString ();
				AwardCoin--;
				VoiceContorller.Instence.PlaySPecailCoin ();
			}
		} else {
			CancelInvoke ("AddCoin");
			IsCoin = true;
		}
	}

	public void AddCoinAdSucc()
	{
		// One drip at a time: a payout added while another drips joins it.
		CancelInvoke ("AddCoin");
		InvokeRepeating ("AddCoin", 0f, 0.1f);
	}

	// Credits the special coins still to drip, so that the coins added next drip in as coins.
	private void AddLeftSpecail()
	{
		if (!IsCoin) {
			PlayerAccountDB.AddSpecail (AwardCoin);
			SpecailCoinText.text = PlayerAccountDB.SpecailCoin.ToString ();
			AwardCoin = 0;
			IsCoin = true;
		}
	}
}
