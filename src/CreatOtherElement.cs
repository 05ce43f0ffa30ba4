/*
 * Spawns the level's Die, Big, Small, Coin, special-coin, boss and power objects on timers, using
 * eight element config rows that LoadAB loads at Start. StartCreat starts each spawner with
 * Invoke. Most spawners then reschedule themselves by method name until their per-type counter
 * reaches the row's LimitCount. Power and boss spawns form one endless loop: PowerWarn shows a
 * warning, CreatPower places the power object two seconds later, and then the boss wave and the
 * next warning follow after their rows' interval times. Each spawner passes the new object's
 * GameElement to GameController.SetValue with the matching config index, and private helpers pick
 * random or fixed positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreatOtherElement : MonoBehaviour {

    /// <summary>
    /// Set in Awake so that GameController and other scripts can reach this spawner; a later
    /// instance would replace it.
    /// </summary>
    public static CreatOtherElement Instence = null;
	[Tooltip("即死类预制体")]
    public GameObject DiePrefab;
	[Tooltip("变大预制体")]
	public GameObject BigPrefab;
	[Tooltip("变小预制体")]
	public GameObject SmallPrefab;
	[Tooltip("金币预制体")]
	public GameObject CoinPrefab;
	[Tooltip("水平电网预制体")]
	public GameObject HoriPowerPrefab;
	[Tooltip("垂直电网预制体")]
	public GameObject VerPowerPrefab;
	[Tooltip("Boss预制体")]
	public GameObject BossPrefab;
	[Tooltip("特殊金币预制体")]
	public GameObject SpeacilCoinPrefab;
	[Tooltip("创建即死元素特效")]
	public List<GameObject> DieEffectList = new List<GameObject>();
	/// <summary>
	/// LoadAB fills this with rows 0 to 7, and every method reads it by those fixed indices, so it
	/// must be loaded before StartCreat runs.
	/// </summary>
	public List<GameElementDataTableInfo> configInfoList = new List<GameElementDataTableInfo>();
	//元素次数记录
	public int DieCount;
	public int BigCount;
	public int SmallCount;
	public int CoinCount;
	public int BossCount;
	public int PowerCount;
	public int VerBossCount;
	public int HerBossCount;
	[Tooltip("创建的位置")]
	public Transform CreatTransfrom;
	//电网提示列表
	[Tooltip("电网提示列表")]
	public List<GameObject> PowerWarnList = new List<GameObject>();
	public Vector3 BossLocalAngle = Vector3.zero;//boss角度
	/// <summary>
	/// CreatBoss reads entry i for boss i, so this list needs at least as many entries as the boss
	/// LimitCount, which LoadAB sets to 2, 3 or 4.
	/// </summary>
	public List<Vector3> BossPstList = new List<Vector3>();//boss创建位置存储

	//电网
	//0:上边水平   1：下边水平  2：左边垂直  3：右边垂直
	private int powerRandom;
	/// <summary>
	/// Holds the last rotation chosen by CreatPower. The side it builds from is kept in
	/// powerRandom, which PowerWarn writes and CreatPower reads two seconds later.
	/// </summary>
	public Vector3 PowerAngle = Vector3.zero;
	private void Awake()
    {
        Instence = this;

    }
    // Use this for initialization
    void Start () {
		LoadAB ();
	}

    /// <summary>
    /// 加载AB包
    /// </summary>
    public void LoadAB()
	{
		// Rows are fetched in order 0 to 7, so each list index equals the config id later passed
		// to SetValue for that element type.
		for (int i = 0; i < 8; i++) 
		{
			configInfoList.Add(LoadGameConfigDB.Instance.GetElementInfo(i));
		}
		DiePrefab = configInfoList [0].ElementPrefab;
		BigPrefab = configInfoList [1].ElementPrefab;
		SmallPrefab = configInfoList [2].ElementPrefab;
		CoinPrefab = configInfoList [3].ElementPrefab;
		BossPrefab = configInfoList [4].ElementPrefab;
		HoriPowerPrefab = configInfoList [5].ElementPrefab;
		VerPowerPrefab = configInfoList [6].ElementPrefab;
		SpeacilCoinPrefab = configInfoList[7].ElementPrefab;
		// Integer Random.Range excludes the upper bound, so each boss wave has 2, 3 or 4 bosses;
		// this overwrites LimitCount on the loaded row object.
		configInfoList [4].LimitCount = UnityEngine.Random.Range (2, 5);
	}
    //开始创建
    public void StartCreat()
    {
        //首次创建
        this.Invoke("CreatDie_First",configInfoList[0].FirstShowTime);
        this.Invoke("CreatBig", configInfoList[1].FirstShowTime);
        this.Invoke("CreatSmall", configInfoList[2].FirstShowTime);
        this.Invoke("CreatCoin", configInfoList[3].FirstShowTime);
		// Scheduled two seconds early because PowerWarn delays CreatPower by 2 seconds, so the
		// first power object lands at row 5's FirstShowTime. Bosses are not scheduled here; they
		// only start after the first power object.
		this.Invoke ("PowerWarn", configInfoList [5].FirstShowTime - 2);
		this.Invoke ("CreatSpecailCoin",configInfoList[7].FirstShowTime);
    }
    /// <summary>
    /// Spawns a first wave of WaveNumber Die objects at once, then hands over to CreatDie for
    /// single spawns that count toward the same LimitCount. For example, WaveNumber 3 and
    /// LimitCount 5 gives three objects now and two more, one interval apart.
    /// </summary>
    public void CreatDie_First()
    {
        for (int i = 0; i < configInfoList[0].WaveNumber; i++)
        {
            GameObject DieObj = Instantiate(DiePrefab, CreatDiePst(), Quaternion.identity);
            GameElement gameElement = DieObj.GetComponent<GameElement>();
            GameController.Instence.SetValue(gameElement, 0);
            DieCount++;
        }
        if (DieCount >= configInfoList[0].WaveNumber)
        {
            this.Invoke("CreatDie", configInfoList[0].IntervalTime);
        }
    }
    public void CreatDie()
    {
        // Guards against a call that arrives after the limit is already met, for example when the
        // first wave alone reaches LimitCount.
        if (DieCount >= configInfoList[0].LimitCount)
        {
            return;
        }
        GameObject DieObj = Instantiate(DiePrefab, CreatDiePst(), Quaternion.identity);
        GameElement gameElement = DieObj.GetComponent<GameElement>();
        GameController.Instence.SetValue(gameElement, 0);
        DieCount++;
		if (DieCount < configInfoList[0].LimitCount)
		{
			this.Invoke("CreatDie", configInfoList[0].IntervalTime);
		}
    }
    /// <summary>
    /// Uses the same self-rescheduling pattern as CreatDie, without a first wave: one object per
    /// call, with the next call after IntervalTime while BigCount is below LimitCount. CancelInvoke
    /// drops any pending call once the limit is reached; CreatSmall and CreatCoin work the same
    /// way.
    /// </summary>
    public void CreatBig()
    {
        if (BigCount >= configInfoList[1].LimitCount)
        {
            this.CancelInvoke("CreatBig");
            return;
        }
        GameObject BigObj = Instantiate(BigPrefab, CreatBigPst(), Quaternion.identity);
        GameElement gameElement = BigObj.GetComponent<GameElement>();
        GameController.Instence.SetValue(gameElement, 1);
        BigCount++;
		if (BigCount < configInfoList[1].LimitCount)
		{
			this.Invoke("CreatBig", configInfoList[1].IntervalTime);
		}
		else
		{
			this.CancelInvoke ("CreatBig");
		}
    }
    public void CreatSmall()
    {
		if (SmallCount >= configInfoList[2].LimitCount)
		{
			this.CancelInvoke("CreatSmall");
			return;
		}
        GameObject SmallObj = Instantiate(SmallPrefab, CreatSmallPst(), Quaternion.identity);
        GameElement gameElement = SmallObj.GetComponent<GameElement>();
        GameController.Instence.SetValue(gameElement, 2);
        SmallCount++;
		if (SmallCount < configInfoList[2].LimitCount)
		{
			this.Invoke("CreatSmall", configInfoList[2].IntervalTime);
		}
		else
		{
			this.CancelInvoke ("CreatSmall");
		}
    }
    public void CreatCoin()
    {
		if (CoinCount >= configInfoList[3].LimitCount)
		{
			this.CancelInvoke("CreatCoin");
			return;
		}
        // Coins use the small-object position picker, so they share its spacing rules against the
        // CoinAndSmall layer and the player.
        GameObject CoinObj = Instantiate(CoinPrefab, CreatSmallPst(), Quaternion.identity);
        GameElement gameElement = CoinObj.GetComponent<GameElement>();
        GameController.Instence.SetValue(gameElement, 3);
        CoinCount++;
		if (CoinCount < configInfoList[3].LimitCount)
		{
			this.Invoke("CreatCoin", configInfoList[3].IntervalTime);
		}
		else
		{
			this.CancelInvoke ("CreatCoin");
		}
    }
	/// <summary>
	/// 延迟创建boss
	/// </summary>
	public void CreatBossBeforePower()
	{
		// Part of the power/boss loop: CreatPower calls this method, and CreatBoss then calls
		// CreatPowerBeforeBoss, so the cycle repeats with no end condition.
		this.Invoke ("CreatBoss", configInfoList [4].IntervalTime);
	}
	public void CreatBoss()
    {
		// Spawns the whole boss wave at once. Even indices get yaw 180 and odd ones yaw 0, so with
		// three bosses the first and third face one way and the second faces the other. BossCount
		// grows by the wave size each cycle.
		for (int i = 0; i < configInfoList[4].LimitCount; i++) 
		{
			GameObject BossObj = Instantiate(BossPrefab, BossPstList[i], Quaternion.identity);
			if (i % 2 == 0) 
			{
				BossLocalAngle = new Vector3 (0f, 180f, 0f);
			}
			else
			{
				BossLocalAngle = new Vector3 (0f, 0f, 0f);
			}
			BossObj.transform.localEulerAngles = BossLocalAngle;
			BossCount++;
			GameElement gameElement = BossObj.GetComponent<GameElement>();
			GameController.Instence.SetValue(gameElement, 4);
		}
		CreatPowerBeforeBoss ();
    }
	public void CreatSpecailCoin()
    {
		// Spawns LimitCount special coins per call and reschedules itself every IntervalTime
		// without any counter check, so waves keep coming at that interval.
		for (int i = 0; i < configInfoList[7].LimitCount; i++) 
		{
			GameObject SpecailCoin = Instantiate (SpeacilCoinPrefab, CreatSpecialPst(), Quaternion.identity);
			GameElement gameElement = SpecailCoin.GetComponent<GameElement>();
			GameController.Instence.SetValue(gameElement, 7);
		}
		this.Invoke ("CreatSpecailCoin", configInfoList [7].IntervalTime);
    }
	//电网
	public void CreatPowerBeforeBoss()
	{
		this.Invoke("PowerWarn", configInfoList[5].IntervalTime);
	}
	//创建提示
	public void PowerWarn()
	{
		Debug.Log ("2秒电网来袭");
		// Integer Random.Range excludes 4, so the side is 0 to 3 and PowerWarnList needs four
		// entries; the value stays in powerRandom for CreatPower.
		powerRandom = UnityEngine.Random.Range (0, 4);
		if (powerRandom == 0) 
		{
			
			PowerWarnList [0].SetActive (true);
		}
		else if (powerRandom == 1) 
		{
			PowerWarnList [1].SetActive (true);
		}
		else if (powerRandom == 2) 
		{
			PowerWarnList [2].SetActive (true);
		}
		else 
		{
			PowerWarnList [3].SetActive (true);
		}
		PowerCount++;
		this.Invoke ("CreatPower", 2f);
	}
	public void CreatPower()
	{
		// Hides the warning shown two seconds earlier before the power object is placed.
		PowerEffectWarnNotAnctive ();
		Vector3 Pst = Vector3.zero;
		GameObject CreatPrefab = HoriPowerPrefab;
		// Config id 5 is the row LoadAB took HoriPowerPrefab from, and 6 the row for
		// VerPowerPrefab. Sides 0 and 1 keep 5, and sides 2 and 3 switch to 6.
		int id = 5;
		if (powerRandom == 0) 
		{
			Pst = new Vector3 (13f,13f, 0f);
			PowerAngle = new Vector3 (0f, 0f, 180f);
			CreatPrefab = HoriPowerPrefab;

		}
		else if (powerRandom == 1)
		{
			Pst = new Vector3 (-13.3f,-13.6f, 0f);
			CreatPrefab = HoriPowerPrefab;
			PowerAngle = new Vector3 (0f, 0f, 0f);
		}
		else if (powerRandom == 2) 
		{
			Pst = new Vector3 (-19.5f,  -1.5f, 0f);
			CreatPrefab = VerPowerPrefab;
			PowerAngle = new Vector3 (0f, 0f, -90f);
			id = 6;
		} 
		else 
		{
			Pst = new Vector3 (19.2f, 0.77f, 0f);
			CreatPrefab = VerPowerPrefab;
			PowerAngle = new Vector3 (0f, 0f, 90f);
			id = 6;
		}
		// Spawned with identity rotation and then turned by PowerAngle. For example, side 2 gives
		// VerPowerPrefab at (-19.5, -1.5), rotated -90 degrees about Z.
		GameObject obj = Instantiate (CreatPrefab, Pst, Quaternion.identity);
		obj.transform.localEulerAngles = PowerAngle;
		GameElement gameElement = obj.GetComponent<GameElement>();
		GameController.Instence.SetValue(gameElement,id);
		CreatBossBeforePower ();
	}
	//所有电网不显示
	public void PowerEffectWarnNotAnctive()
	{
		for (int i = 0; i < PowerWarnList.Count; i++) 
		{
			PowerWarnList [i].SetActive (false);
			
		}
	}
    //生成即死类位置
    private Vector3 CreatDiePst()
    {
        Vector3 pst = Vector3.zero;
        int X = UnityEngine.Random.Range(-15, 16);
        // The integer range gives -5 to 4, so five of the ten values are non-negative. The object
        // therefore starts at y 13 or y -16 with equal chance, at an x from -15 to 15.
        int RandomXY = UnityEngine.Random.Range(-5, 5);//随机选择生成位置（上下）
        if (RandomXY >= 0)
        {
            pst = new Vector3(X, 13, 0f);
        }
        else
        {
            pst = new Vector3(X, -16, 0f);
        }
        return pst;
    }
    //生成BIG位置
    private Vector3 CreatBigPst()
    {
        Vector3 pst = Vector3.zero;
        // Four fixed corner spots; one is chosen uniformly by an index from 0 to 3.
        List<Vector3> pstList = new List<Vector3>();
        pstList.Add(new Vector3(16, -10, 0f));
        pstList.Add(new Vector3(16, 9, 0f));
        pstList.Add(new Vector3(-16, 9, 0f));
        pstList.Add(new Vector3(-16, -10, 0f));
        int randomPst = UnityEngine.Random.Range(0, 4);
        pst = pstList[randomPst];
        return pst;
    }
    //生成SMALL位置
    private Vector3 CreatSmallPst()
    {
        Vector3 pst = Vector3.zero;
        // Gives x from -15 to 14 and y from -9 to 8, because integer Random.Range excludes the
        // maximum.
        int rangeX = UnityEngine.Random.Range(-15, 15);
        int rangeY = UnityEngine.Random.Range(-9, 9);
        //距离检测
        pst = new Vector3(rangeX, rangeY, 0f);
        // A spot is rejected if any collider on the CoinAndSmall layer lies within 2 units, or if
        // the spot is under 5 units from the current player. A rejected spot is replaced by a
        // fresh recursive pick, so the value returned has passed both checks.
        Collider2D col = Physics2D.OverlapCircle(pst, 2f, LayerMask.GetMask("CoinAndSmall"));
        if (col != null)
        {
            pst = CreatSmallPst();
        }
        else
        {
            float disance = Vector3.Distance(pst, GameController.Instence.CurrentPlayer.transform.position);
            if (disance < 5f)
            {
                pst = CreatSmallPst();
            }
            else
            {
                return pst;
            }
        }
        return pst;
    }
    private void SphereCastOther()
    {
    }
    private Vector3 CreatBossPst()
    {
        Vector3 pst = Vector3.zero;
        int DirX = 0;
        int DirY = 0;
        int DirAngle = 0;
        DirAngle = UnityEngine.Random.Range(0, 2);
        if (DirAngle == 0)
        {
            DirY = UnityEngine.Random.Range(5, -7);
            DirX = UnityEngine.Random.Range(-35, -30);
            BossLocalAngle = new Vector3(0f, 180f, 0f);
        }
        else
        {
            DirY = UnityEngine.Random.Range(5, -7);
            DirX = UnityEngine.Random.Range(32, 40);
            BossLocalAngle = new Vector3(0f, 0f, 0f);
        }
        pst = new Vector3(DirX, DirY, 0f);
        return pst;
    }
	/// <summary>
	/// 生成特殊金币位置
	/// </summary>
	public Vector3 CreatSpecialPst()
	{
		Vector3 pst = Vector3.zero;
		int RangeX = 0;
		int RangeY = 0;
		// Gives x from -10 to 9 and y from 10 to 14, a band higher than the y range CreatSmallPst
		// uses.
		RangeX = UnityEngine.Random.Range (-10, 10);
		RangeY = UnityEngine.Random.Range (10, 15);
        pst = new Vector3(RangeX, RangeY, 0f);
        return pst;
	}
    //创建死亡类特效 参数setPas代表是否添加到父集 time代表延迟检查主角隐藏的时间
    public void CreatDieEffect(int index,Transform pst,bool setPas,float time)
    {
        // index selects from DieEffectList. pst must be non-null, because its position is read
        // here.
        GameObject CreadDieObj = Instantiate(DieEffectList[index], pst.position, Quaternion.identity);
        if (setPas)
        {
            // A parented effect sits at the target's origin with no local rotation, so it follows
            // the target as the target moves.
            CreadDieObj.transform.SetParent(pst);
            CreadDieObj.transform.localPosition = Vector3.zero;
            CreadDieObj.transform.localEulerAngles = Vector3.zero;
        }
        // An effect that is not parented copies the target's rotation; a parented one turns with it.
        else
            CreadDieObj.transform.localEulerAngles = pst.localEulerAngles;
        // After time seconds, SetFalse hides the current player if GameController.PlayerActive is
        // false, so the hide waits for the given delay.
        this.Invoke("SetFalse", time);

    }
    private void SetFalse()
    {
        if (!GameController.Instence.PlayerActive)
        {
            GameController.Instence.CurrentPlayer.SetActive(false);
        }
    }
}
