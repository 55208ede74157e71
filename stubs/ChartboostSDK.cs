// Stand-in for the Chartboost SDK (ChartboostSDK), an ad service that cannot be had here: it starts
// on its first call, an interstitial is cached for a location, and showing a cached one prints a line.
using System.Collections.Generic;

namespace ChartboostSDK
{
    public enum CBLocation
    {
        MainMenu
    }

    public static class Chartboost
    {
        private static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Contains(location))
            {
                UnityEngine.Debug.Log("[ad] Chartboost interstitial shown at " + location);
            }
        }

        public static bool isInitialized()
        {
            return cached.Count > 0;
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }
    }
}
