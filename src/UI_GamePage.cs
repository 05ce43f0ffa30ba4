using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Round HUD: coins, special coins, round time, the task panel and the guide.
/// </summary>
public class UI_GamePage : MonoBehaviour
{
    public static UI_GamePage Instence = null;
    public Text CoinText;
    public Text SpecailCoinText;
    public Text TimeText;
    public Text TaskText;
    public GameObject QuanAndGou;
    public GameObject LookAdObj;
    public GameObject ShowPanel;
    public Animator TaskAnimator;
    public Animator ZhiNanAnimator;

    void Awake()
    {
        Instence = this;
    }

    void Start()
    {
        ShowCoin(PlayerAccountDB.CoinCount);
        ShowSpecailCoin(PlayerAccountDB.SpecailCoin);
    }

    public void ShowCoin(int count)
    {
        CoinText.text = count.ToString();
    }

    public void ShowSpecailCoin(int count)
    {
        SpecailCoinText.text = count.ToString();
    }

    // Round time in milliseconds, shown as minutes and whole seconds: 83456 -> "01:23".
    public void ShowTime(int milliseconds)
    {
        int seconds = milliseconds / 1000;
        TimeText.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    public void PlayTaskAnimator()
    {
        TaskAnimator.Play("Task");
    }

    public void PlayZhiNanAnimator()
    {
        ZhiNanAnimator.Play("ZhiNan");
    }
}
