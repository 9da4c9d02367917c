// Stands in for the Android side of the leaderboard: writes that it would show it.
namespace UnityEngine.Android
{
    public class LeaderboardPlugin
    {
        public void showLeaderBoard()
        {
            Debug.Log("[Leaderboard] showing the high score leaderboard");
        }
    }
}
