/*
 * Tracks the player's current task. LoadTask, run at Start, reads the saved task id, may replace a
 * finished task with a random new one, loads its config row and fills the task texts.
 * GameController advances the public counters LiftTime and KeepNotBigTime. While the task is
 * unfinished, Update calls JudgeTaskBar every frame; it maps the counter matching the task type
 * onto the progress bar. The All task types also write their counters to TaskBarDB each frame, and
 * LoadSave reads them back when the task row sets IsNeedSave. Completion stores the finished state
 * and records the finish time through PlayerTimeCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameConTask : MonoBehaviour
{
	public static GameConTask Instence = null;
	[Tooltip("获得该角色条件类型")]
	public TaskEnum m_TaskEnum = TaskEnum.SingleEatSmall;
	/// <summary>
	/// Read from PlayerAccountDB in LoadTask and replaced by ChangeTask.
	/// </summary>
	public int TaskId = 1;//任务Id
	public bool IsTaskFinish;
	public bool IsNeedShow = true;
	public bool IsFirstLoad = true;
	[Tooltip("描述")]
	public string Direction; 
	[Tooltip("总的要求情况")]
	public int NeedFinishCount; 
	[Tooltip("是否需要保存")]
	public bool IsNeedSave; 
	public GameObject TaskPanel;
	public GameObject DuiGou;
	public GameObject BarPanel;
	public Text TaskDirText;
	public Slider TaskBarSlider;
	public Text TaskBarText;
	public Text AwardCoinText;
	public int CurrentTaskCount;
	public int LiftTime;
	public int GetCoinCount;
	public int GetSpecailCoinCount;
	public int EatSmallCount;
	public int KeepNotBigTime;
	public int TaskFinishCount;//完成进度
	/// <summary>
	/// Progress value at the last bar animation; JudgeTaskBar animates again once progress is 5 or
	/// more above it.
	/// </summary>
	public int LastShowBarTaskFinishCount;//上一次进度
	// Use this for initialization
	private void Awake()
	{
		Instence = this;
	}
	void Start ()
	{
		LoadTask ();
	}

	/// <summary>
	/// 加载任务
	/// </summary>
	public void LoadTask()//在游戏开始才进行判断、
	{
		//读取存档
		TaskId = PlayerAccountDB.TaskId;
		// Must run before the config lookup, because it can swap TaskId for a new task.
		LookTaskId();
		var TaskInfo = LoadGameConfigDB.Instance.GetTaskInfo (TaskId);
		m_TaskEnum = TaskInfo.m_TaskEnum;
		//添加描述
		if (PlayerAccountDB.SettingLaunguage == 0)
		{
			// Language setting 0 selects EnDirection, and any other value selects ChDirection.
			Direction = TaskInfo.EnDirection;
		}
		else
		{
			Direction = TaskInfo.ChDirection;
		}
		Debug.Log (Direction);
		NeedFinishCount = TaskInfo.NeedFinishCount;
		IsNeedSave = TaskInfo.IsNeedSave;
		//添加奖励
		TaskDirText.text = Direction;
		UI_GamePage.Instence.TaskText.text = Direction;
		PlayerAccountDB.SetCurrentTaskAwardCoin (TaskInfo.AwardCoinCount);
		AwardCoinText.text = TaskInfo.AwardCoinCount.ToString ();
		// Runs after IsNeedSave is taken from the config row, since that flag decides whether
		// totals are restored or reset.
		LoadSave ();

	}
	private void LookTaskId()//查看任务状态；任务还在进度中还是已经完成
	{
		UI_GamePage.Instence.QuanAndGou.SetActive(false);
		CurrentTaskCount = PlayerAccountDB.CurrentTaskCount;
		//当前任务没完成
		if (PlayerAccountDB.CurrentTaskFinish == 0)//当前任务没完成
		{
			IsTaskFinish = false;
			// For an unfinished task, a stored count other than 1 shows LookAdObj and sets the
			// count to 1, so later loads of the same task hide it. JudgeTaskBar sets the count
			// back to 0 when a task completes.
			if (CurrentTaskCount == 1)
			{
				UI_GamePage.Instence.LookAdObj.SetActive(false);
			}
			else
			{
				UI_GamePage.Instence.LookAdObj.SetActive(true);
				PlayerAccountDB.SetCurrentTaskCount(1);
			}
		}
		else
		{
			//当前任务已经完成、查看任务是否为可领取状态
			//按键出来
			if (PlayerAccountDB.TaskCannEW == 0)
			{
				// JudgeTaskBar sets TaskCannEW to 0 on completion, and GameController.TaskUpdate
				// sets it to 1 when the countdown ends. Until then the finished task stays, with
				// IsTaskFinish true so Update skips tracking. Otherwise a new task is chosen and
				// marked unfinished.
				UI_GamePage.Instence.LookAdObj.SetActive(false);
				IsTaskFinish = true;
				return;
			}
			//模式改为未完成
			ChangeTask();
			PlayerAccountDB.SetCurrentTaskFinish(0);
		}
	}
	private void LoadSave()//当前任务为需要保存的任务
	{
		if (IsNeedSave)//游戏积分，金币、
		{
			LiftTime = TaskBarDB.GetAllLifeTime;
			GetCoinCount = TaskBarDB.GetAllCoin;
			GetSpecailCoinCount = TaskBarDB.GetAllSpecailCoin;
			EatSmallCount = TaskBarDB.GetAllEatSmall;
		}
		else //单世界任务赋值
		{
			// Writes fixed negative values into the stored totals, the same values ChangeTask
			// writes when a new task starts.
			TaskBarDB.SetAllLifeTime(-10);
			TaskBarDB.SetAllCoin(-10);
			TaskBarDB.SetAllSpecailCoin(-1);
			TaskBarDB.SetAllEatSmall(-2);
		}
	}
	
	void Update () 
	{
		// Once the task is finished, tracking stops, so the completion block in JudgeTaskBar runs
		// at most once per load.
		if (!IsTaskFinish)
		{
			JudgeTaskBar();
		}
	}
	//判断任务条
	public void JudgeTaskBar()
	{
		// Reset each frame; the two single time-based task types clear it to hide the bar.
		IsNeedShow = true;
		if (m_TaskEnum == TaskEnum.SingleEatSmall)
		{
			TaskFinishCount = EatSmallCount;
		}
		else if (m_TaskEnum == TaskEnum.SingleLiftTimeSpan)
		{
			TaskFinishCount = LiftTime;
			IsNeedShow = false;
		}
		else if (m_TaskEnum == TaskEnum.SingleGetSpecailCoin)
		{
			TaskFinishCount = GetSpecailCoinCount;
		}
		else if (m_TaskEnum == TaskEnum.SingleGetCoin)
		{
			TaskFinishCount = GetCoinCount;
		}
		else if (m_TaskEnum == TaskEnum.KeepNotBig)
		{
			TaskFinishCount = KeepNotBigTime;
			IsNeedShow = false;
		}
		else if (m_TaskEnum == TaskEnum.AllEatSmall)
		{
			TaskFinishCount = EatSmallCount;
			TaskBarDB.SetAllEatSmall(EatSmallCount);
		}
		else if (m_TaskEnum == TaskEnum.AllGetCoin)
		{
			TaskFinishCount = GetCoinCount;
			TaskBarDB.SetAllCoin(GetCoinCount);
		}
		else if (m_TaskEnum == TaskEnum.AllGetSpecailCoin)
		{
			TaskFinishCount = GetSpecailCoinCount;
			TaskBarDB.SetAllSpecailCoin(GetSpecailCoinCount);
		}
		else if (m_TaskEnum == TaskEnum.AllLifeTime)
		{
			// LiftTime counts milliseconds, so progress here is in whole seconds: 45300 gives 45.
			TaskFinishCount = LiftTime/1000;
			TaskBarDB.SetAllLifeTime(LiftTime);
		}
		//当前任务完成，改为可领取状态
		if (TaskFinishCount >= NeedFinishCount)
		{
			//可以展示弹窗、修改当前状态
			TaskFinishCount = NeedFinishCount;
			IsTaskFinish = true;
			PlayerAccountDB.SetAGetAward(1);
			PlayerAccountDB.SetCurrentTaskCount(0);
			TaskFinishDB.SetTaskFinishCount(1);
            PlayerAccountDB.SetCurrentTaskFinish(1);
			UI_GamePage.Instence.PlayTaskAnimator();
			UI_GamePage.Instence.QuanAndGou.SetActive(true);
			//任务环
			PlayerAccountDB.SetTaskCannEW(0);
			PlayerTimeCtrl.Instace.SaveTaskFinishTime();
		}
		PlayerAccountDB.SetCurrentTaskFinishCount(TaskFinishCount);
		// Cast to float first, since integer division would give 0 until the goal is met.
		TaskBarSlider.value = (float)TaskFinishCount / NeedFinishCount;
		TaskBarText.text = TaskFinishCount +"/"+NeedFinishCount;
		if (IsNeedShow)
		{
			BarPanel.SetActive(true);
			if (IsFirstLoad)
			{
				LastShowBarTaskFinishCount = TaskFinishCount;
				IsFirstLoad = false;
			}
			else
			{
				// Animates once per 5 units gained: with a last value of 3 and progress now at 8,
				// it animates and stores 8.
				if (TaskFinishCount - LastShowBarTaskFinishCount >= 5)
				{
					//做一次动画
					UI_GamePage.Instence.PlayTaskAnimator();
					LastShowBarTaskFinishCount = TaskFinishCount;
				}
			}
		}
		else
		{
			BarPanel.SetActive(false);
		}
		
	}
	//切换到下一个Task
	public void ChangeTask()//从73个任务里面随机获得一个数值，当随机到老任务就重头再来；
	{
		//读取bestTime 选择任务域
		int RandomTaskId = 5;
		// BestLongTime picks the id range. Integer Random.Range excludes the top, giving ids 1 to
		// 9, 10 to 27, 28 to 45, 46 to 63 or 64 to 72.
		if (PlayerAccountDB.BestLongTime <= 20000)
		{
			RandomTaskId = UnityEngine.Random.Range(1, 10);
		}
		else if (PlayerAccountDB.BestLongTime <= 30000)
		{
			RandomTaskId = UnityEngine.Random.Range(10, 28);
		}
		else if (PlayerAccountDB.BestLongTime <= 40000)
		{
			RandomTaskId = UnityEngine.Random.Range(28, 46);
		}
		else if (PlayerAccountDB.BestLongTime <= 50000)
		{
			RandomTaskId = UnityEngine.Random.Range(46, 64);
		}
		else 
		{
			RandomTaskId = UnityEngine.Random.Range(64, 73);
		}
		// Drawing the current id again retries recursively, so the new id differs from the old
		// one. The new task's stored totals are then reset.
		if (RandomTaskId == TaskId)
		{
			ChangeTask();
		}
		else
		{
			TaskId = RandomTaskId;
			PlayerAccountDB.SetTaskId(TaskId);
			TaskBarDB.SetAllLifeTime (-10);
			TaskBarDB.SetAllCoin(-10);
			TaskBarDB.SetAllSpecailCoin (-1);
			TaskBarDB.SetAllEatSmall(-2);
		}
	}

}
