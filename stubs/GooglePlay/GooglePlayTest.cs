// Stand-in for the leaderboard and sign-in plug-in, which is not available here: the player counts as
// signed in, and the board is kept in memory for the whole run (it is the service's, so it outlives scene
// loads). It holds this player's reported scores alone; each report stores the player's place on it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePlayTest : MonoBehaviour
{
    public static GooglePlayTest Instence = null;
    public static List<int> Scores = new List<int>();
    public bool isGooglePlay = true;

    void Awake()
    {
        Instence = this;
    }

    static int BestScore { get { return Scores.Count == 0 ? 0 : Scores.Max(); } }

    public void SetBestScore(int score)
    {
        Scores.Add(score);
        TaskFinishDB.SetRankList(Scores.Count(s => s > BestScore) + 1);
        Debug.Log("leaderboard: score " + score + " reported, best " + BestScore);
    }

    public void ShowLeaderBoaed()
    {
        Debug.Log("leaderboard: best score " + BestScore);
    }
}
