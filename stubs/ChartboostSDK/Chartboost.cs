// Stand-in for the Chartboost plug-in (ChartboostSDK). No ad network is reached: a cached
// interstitial is there until it is shown, and showing it prints it.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public enum CBLocation { HomeScreen }

    public static class Chartboost
    {
        internal static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location) => cached.Add(location);

        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location))
            {
                Console.WriteLine("[ad] Chartboost interstitial shown");
            }
        }
    }
}
