/*
 * Title screen logic. On first launch it stores a language setting from the system language, then
 * plays the matching logo animation. Its buttons load the main or shop scene, open the settings or
 * other-games page, or show the leaderboard.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Game : MonoBehaviour
{
    public static UI_Game Instence = null;

    private void Awakr()
    {
        Instence = this;
    }

    public Animator m_LogoAnimator;

    void Start()
    {
        GetLocalLanguage();
        SetLogoAnimator();
    }

    private void GetLocalLanguage()
    {
        // FirstEnter 0 marks a first launch; setting it to 1 below makes the detection run only
        // once.
        if (PlayerAccountDB.FirstEnter == 0)
        {
            //获取本地语言
            if (Application.systemLanguage == SystemLanguage.Chinese ||
                Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                // A Chinese or ChineseSimplified system language stores 1, and any other stores 0,
                // the value the shop code reads as English.
                PlayerAccountDB.SetSettingLaunguage(1);
            }
            else
            {
                PlayerAccountDB.SetSettingLaunguage(0);
            }
            PlayerAccountDB.SetFirstEnter(1);
        }
  
    }

    public void SetLogoAnimator()
    {
        // Start calls this after GetLocalLanguage, so a first launch already sees the detected
        // language. The animator needs states named "English" and "Chinese".
        if (PlayerAccountDB.SettingLaunguage == 0)
        {
            //English
            m_LogoAnimator.Play("English");
        }
        else
        {
            //Chinese
            m_LogoAnimator.Play("Chinese");
        }
    }
    public void StartGameBtn()
    {
        VoiceContorller.Instence.PlayDiJi();
        SceneManager.LoadScene("MainScene");
    }

    public GameObject SetPage;
    public GameObject OurGamePage;
    public GameObject Tx;
    public void ClickSetBtn()
    {
        SetPage.SetActive(true);
        Tx.SetActive(false);
        VoiceContorller.Instence.PlayDiJi();
    }

    public void ClickShopBtn()
    {
        // LoadScene takes effect at the next frame, so the click sound below still starts.
        SceneManager.LoadScene("Level_Shop");
        VoiceContorller.Instence.PlayDiJi();
    }

    public void ClickOurGameBtn()
    {
        OurGamePage.SetActive(true);
        Tx.SetActive(false);
        VoiceContorller.Instence.PlayDiJi();
    }

    public void ClickRankListBtn()
    {
        VoiceContorller.Instence.PlayDiJi();
        // The leaderboard shows only when a GooglePlayTest instance exists; otherwise the click
        // just plays the sound.
        if (GooglePlayTest.Instence != null)
        {
            GooglePlayTest.Instence.ShowLeaderBoaed();
        }
    }
}
