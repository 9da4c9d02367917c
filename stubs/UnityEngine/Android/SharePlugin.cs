// Stands in for the Android side of the share: posts the tweet and answers rewardTweet.
namespace UnityEngine.Android
{
    public class SharePlugin
    {
        public void tweet(string text, string objectName)
        {
            Debug.Log("[Share] tweet: " + text);
            UnityPlayer.UnitySendMessage(objectName, "rewardTweet", "");
        }
    }
}
