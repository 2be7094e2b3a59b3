// Stand-in for the ad service: no ads are fetched; a shown ad plays for a moment on the engine's clock.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private const float Length = 1f;
        // Whether an ad is ready, as the host or a test sets it.
        public static bool ready = true;
        public static bool isShowing;
        // How a shown ad ends, as the host or a test sets it.
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) { return ready; }

        public static void Show(string placementId, ShowOptions options)
        {
            isShowing = true;
            Engine.timers.Add((() =>
            {
                isShowing = false;
                options?.resultCallback?.Invoke(result);
            }, Time.unscaledTime + Length));
        }

        internal static void Reset() { ready = true; isShowing = false; result = ShowResult.Finished; }
    }
}
