// Stand-ins for the ad, billing and analytics services, which can't be reached here.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>
    /// Every ad is shown at once and watched to the end.
    /// </summary>
    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.Error.WriteLine("ad: " + placementId + " watched");
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Console.Error.WriteLine("analytics: " + customEventName);
        }
    }
}

namespace Billing
{
    /// <summary>
    /// Answers every purchase unpaid; only a test sets paid.
    /// </summary>
    public static class Store
    {
        public static bool paid;

        public static void Purchase(string productId, Action<bool> onResult)
        {
            Console.Error.WriteLine("billing: " + productId + (paid ? " paid" : " unpaid"));
            onResult(paid);
        }
    }
}
