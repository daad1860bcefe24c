// Stand-in for the Heyzap ad SDK's rewarded video, an ad network that cannot be reached here.
// Fetch starts loading one ad, which is available from the next frame on; Show prints its call
// and uses the ad up. Nothing else makes one available.
using System;
using UnityEngine;

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        // The frame in which the ad that is loading or loaded was fetched; -1 for none.
        static int fetchedIn = -1;

        public static void Fetch()
        {
            if (fetchedIn < 0)
                fetchedIn = Time.frameCount;
        }

        public static bool IsAvailable() => fetchedIn >= 0 && Time.frameCount > fetchedIn;

        public static void Show()
        {
            Console.WriteLine("HZIncentivizedAd.Show()");
            fetchedIn = -1;
        }

        /// <summary>Drops a loading or loaded ad, for a test that starts a new world.</summary>
        public static void Reset() => fetchedIn = -1;
    }
}
