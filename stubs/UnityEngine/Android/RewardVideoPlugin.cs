// Stands in for the Android side of the reward video: a 3 s video that answers stopBGM, then rewardCoin.
namespace UnityEngine.Android
{
    public class RewardVideoPlugin
    {
        public void showRewardVideo(string objectName)
        {
            Debug.Log("[RewardVideo] playing");
            UnityPlayer.UnitySendMessage(objectName, "stopBGM", "");
            Engine.After(3f, () =>
            {
                Debug.Log("[RewardVideo] watched");
                UnityPlayer.UnitySendMessage(objectName, "rewardCoin", "");
            });
        }
    }
}
