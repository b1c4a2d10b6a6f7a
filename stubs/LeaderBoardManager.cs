// Stand-in for the leaderboard sign-in service: no service is here, so a posted score is printed.
using UnityEngine;

public class LeaderBoardManager : MonoBehaviour
{
    public static LeaderBoardManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void PostScore(int score, string leaderboardId)
    {
        Debug.Log("Leaderboard: score " + score + " posted to " + leaderboardId);
    }
}
