// Stands in for the Android side of the ads (banner, help and wall ads): writes what it would show.
namespace UnityEngine.Android
{
    public class AdPlugin
    {
        public void updateAdWithScene(string sceneName, bool showInterstitial)
        {
            Debug.Log("[Ad] banner for " + sceneName + (showInterstitial ? ", with an interstitial" : ""));
        }

        public void updateAdWithTitleHelp()
        {
            Debug.Log("[Ad] banner for the title help");
        }

        public void showWallAd()
        {
            Debug.Log("[Ad] wall ad");
        }
    }
}
