// Stand-in for Unity's ad service (UnityEngine.Advertisements), not Unity's code: no ad is shown and
// nothing goes over the network. Once the service is initialized, as Unity's services do at
// launch, an ad is ready and finishes; before that, none is ready and showing one fails.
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
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode = false) => isInitialized = true;
        public static bool IsReady(string placementId = null) => isInitialized;

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            options?.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed);
        }

        internal static void Reset() => isInitialized = false;
    }
}
