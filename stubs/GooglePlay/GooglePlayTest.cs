// Stand-in for the leaderboard and sign-in plug-in, which is not available here: the player counts as
// signed in, the best score reported is kept in memory, and the leaderboard is printed.
using UnityEngine;

public class GooglePlayTest : MonoBehaviour
{
    public static GooglePlayTest Instence = null;
    public bool isGooglePlay = true;
    public int BestScore;

    void Awake()
    {
        Instence = this;
    }

    public void SetBestScore(int score)
    {
        if (score > BestScore)
        {
            BestScore = score;
        }
        Debug.Log("leaderboard: score " + score + " reported, best " + BestScore);
    }

    public void ShowLeaderBoaed()
    {
        Debug.Log("leaderboard: best score " + BestScore);
    }
}
