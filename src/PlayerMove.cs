/*
 * Runs the player character during a round. Each frame while the game has started, it checks
 * whether the player has left the play area, which counts as a win, and whether it overlaps the
 * Power layer, which kills it. Trigger contacts change the shared size level, collect currency or
 * kill the player, depending on the other object's tag. Every ending goes through GameOver.
 * GameOver clears GameController.Instence.IsStart so later frames and triggers do nothing, saves
 * the round time and loads the result scene two seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMove : MonoBehaviour
{
    public PlayAnimRabbit PlayAnimRabbit;
    public int LimitCount;
    private int scale = 1;
    public float LeftMax=-20f;
    public float RightMax = 20f;
    public float TopMax=14f;
    public float BottemMax=-14f;

	// Use this for initialization
	void Start () {
        // Caches the animation component and the limit from GameElement on the same object.
        PlayAnimRabbit = GetComponent<PlayAnimRabbit>();
        LimitCount = GetComponent<GameElement>().LimitCount;
	}
	
	// Update is called once per frame
	void Update () {

        if (GameController.Instence!=null&& GameController.Instence.IsStart)
        {
            //超出大小min角色死
            if (this.transform.position.x>=RightMax||this.transform.position.x <= LeftMax|| this.transform.position.y >= TopMax || this.transform.position.y <= BottemMax)
            {
                //游戏结束
                VoiceContorller.Instence.PlayTaoShengChenggong();
                // Reaching or passing any edge counts as an escape win, for example x at 20 with
                // the default RightMax. The win flag, win count and escape task are saved before
                // GameOver.
                PlayerAccountDB.SetGameWinOrLose(1);
                PlayerAccountDB.AddWinCount(1);
                TaskFinishDB.SetEscape(1);
                GameOver();
            }
            // This also runs in the same frame as the bounds check, even right after an escape has
            // ended the round.
            CastPower();
        }
	}

    //透明体结束
    public void CastPower()
    {
        // Checks a circle of radius 1 world unit around the player. Any collider on the Power
        // layer inside it ends the round with the electric death.
        Collider2D col = Physics2D.OverlapCircle(this.transform.position, 1, LayerMask.GetMask("Power"));
        if (col != null)
        {
            VoiceContorller.Instence.PlayChuDian();
            PlayAnimRabbit.Player_DieDianWang();
            GameController.Instence.PlayerActive = false;
            CreatOtherElement.Instence.CreatDieEffect(3, this.transform, false, 0);
            GameOver();
        }
    }


    //碰撞
    private void OnTriggerEnter2D(Collider2D other)
    {
        // The size level runs from 0 to 2 and lives on GameController. Small lowers it with a
        // floor of 0, Big raises it, and Big at level 2 kills instead.
        scale = GameController.Instence.scale;
        if (GameController.Instence.IsStart)
        {
            if (other.tag == "Small")
            {
                GameConTask.Instence.EatSmallCount++;
                //变小
                if (GameController.Instence.scale > 0)
                {
                    // Level 1 becomes 0, and level 0 stays 0.
                    GameController.Instence.scale--;
                }
                else { GameController.Instence.scale = 0; }
                VoiceContorller.Instence.PlayBianPangOrLose();
                Destroy(other.gameObject);
                CreatOtherElement.Instence.SmallCount--;
                CreatOtherElement.Instence.CreatSmall();
                // Called after the level changes, so the character for the new level is used.
                GameController.Instence.setCurrentPlayer(GameController.Instence.scale);
            }
            else if (other.tag == "Big")
            {
                //变大
                if (GameController.Instence.scale < 2)
                {
                    // Level 0 becomes 1 and level 1 becomes 2. At level 2 the else branch runs
                    // instead.
                    VoiceContorller.Instence.PlayBianShouOrWin();
                    GameController.Instence.scale++;
                    Destroy(other.gameObject);
                    CreatOtherElement.Instence.BigCount--;
                    CreatOtherElement.Instence.CreatBig();
                    GameController.Instence.setCurrentPlayer(GameController.Instence.scale);
                }
                else//大变成本体
                {
                    VoiceContorller.Instence.PlayChengsi();
                    GameController.Instence.scale = 2;
                    PlayAnimRabbit.Player_DieBig();
                    Destroy(other.gameObject);
                    GameController.Instence.PlayerActive = false;
                    CreatOtherElement.Instence.CreatDieEffect(0, this.transform,false, 0.6f);
                    GameOver();
                }
            }
            else if (other.tag == "Coin")
            {
                VoiceContorller.Instence.PlayCoin();
                GameConTask.Instence.GetCoinCount++;
                Destroy(other.gameObject);
                //改变元素数量
                CreatOtherElement.Instence.CoinCount--;
                //生成一个特殊元素的金币
                GameController.Instence.CreatCoinOrSpecail(0);
                CreatOtherElement.Instence.CreatCoin();
            }
            else if (other.tag == "SpecailCoin")
            {
                VoiceContorller.Instence.PlaySPecailCoin();
                GameConTask.Instence.GetSpecailCoinCount++;
                // Unlike the coin branch, no spawner counter changes here and no new pickup is
                // created through CreatOtherElement.
                Destroy(other.gameObject);
                //生成一个特殊元素的金币
                GameController.Instence.CreatCoinOrSpecail(1);
            }
            else if (other.tag == "Die")
            {
                VoiceContorller.Instence.PlayQiu();
                PlayAnimRabbit.Player_DieQiu();
                GameController.Instence.PlayerActive = false;
                CreatOtherElement.Instence.CreatDieEffect(1, this.transform, false, 0f);
                GameOver();
            }
            else if (other.tag == "Boss")
            {
                VoiceContorller.Instence.PlayBoss();
                PlayAnimRabbit.Player_DieBoss();
                GameController.Instence.PlayerActive = false;
                // The boss death spawns two effects, indices 2 and 4, with different delay values.
                CreatOtherElement.Instence.CreatDieEffect(2, this.transform, false, 0.5f);
                CreatOtherElement.Instence.CreatDieEffect(4, this.transform, false, 0.3f);
                GameOver();
            }
            else if (other.tag == "Power")
            {
                VoiceContorller.Instence.PlayChuDian();
                PlayAnimRabbit.Player_DieDianWang();
                GameController.Instence.PlayerActive = false;
                CreatOtherElement.Instence.CreatDieEffect(3, this.transform, false, 0f);
                GameOver();
            }
        }
    }

    //游戏结束
    public void GameOver()
    {
        //时间设置
        Umeng.Analytics.PageEnd("StartPlay");
        Umeng.Analytics.Event("GameOver");

        // Cleared first so Update and OnTriggerEnter2D ignore everything during the two-second
        // wait before the scene change.
        GameController.Instence.IsStart = false;
        // The timer counts milliseconds and is truncated, e.g. 12345.6 becomes 12345.
        int CurrentLongTime= (int)GameController.Instence.TimerLong;

        Dictionary<string, string> dic = new Dictionary<string, string>();
        // The same milliseconds value goes in the "__ct__" field and as the event's numeric value.
        dic.Add("__ct__", CurrentLongTime.ToString());
        Umeng.Analytics.Event("Player_Over",dic,CurrentLongTime);

        //添加一条当前游戏数据
        PlayerAccountDB.SetCurrentLongTime(CurrentLongTime);
        TaskFinishDB.SetAllLongTime(CurrentLongTime);
        // The task animation plays only when CurrentTaskFinish reads 0.
        if (PlayerAccountDB.CurrentTaskFinish == 0)
        {
            UI_GamePage.Instence.PlayTaskAnimator();

        }
        PlayerAccountDB.AddPlayerDieCount(1);

        // LoadOver is called by name through Invoke, so renaming that method breaks this call
        // without an error at build time.
        Invoke("LoadOver",2f);
    }

    //跳转
    void LoadOver()
    {
        SceneManager.LoadScene("GameOver");
    }
}
