// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that cannot be had here: an ad
// is ready once the service is initialised, and showing one prints a line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized;

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static void Show()
        {
            Debug.Log("[ad] Unity ad shown");
        }
    }
}
