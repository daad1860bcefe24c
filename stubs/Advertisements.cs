// Stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad network that cannot be
// reached here. Nothing in the game initialises it, so no ad is ever ready: only a test's own code
// sets `ready`, and `result` is what Show then reports (Finished unless that test set another).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool ready;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine($"Advertisement.Show({placementId})");
            showOptions.resultCallback?.Invoke(result);
        }
    }
}
