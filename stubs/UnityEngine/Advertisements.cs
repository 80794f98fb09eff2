// Stand-in for the Unity Ads package (UnityEngine.Advertisements). An ad service is not rebuilt: this serves
// the placements that the host names, reports them ready once Initialize has run, and shows no ad: Show tells
// the listeners that the ad started and finished with the result that the host set.
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        public static readonly List<string> ServedPlacements = new List<string>();
        /// <summary>How the next shown ads end (set by the host).</summary>
        public static ShowResult Result = ShowResult.Finished;
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        static bool initialized;

        public static void AddListener(IUnityAdsListener listener) => listeners.Add(listener);
        public static void RemoveListener(IUnityAdsListener listener) => listeners.Remove(listener);
        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            foreach (var l in listeners.ToArray())
                foreach (var p in ServedPlacements) Engine.Guard(() => l.OnUnityAdsReady(p));
        }
        public static bool IsReady(string placementId) => initialized && ServedPlacements.Contains(placementId);
        public static void Show(string placementId)
        {
            foreach (var l in listeners.ToArray()) Engine.Guard(() => l.OnUnityAdsDidStart(placementId));
            foreach (var l in listeners.ToArray()) Engine.Guard(() => l.OnUnityAdsDidFinish(placementId, Result));
        }

        internal static void Reset()
        {
            ServedPlacements.Clear();
            listeners.Clear();
            initialized = false;
            Result = ShowResult.Finished;
        }
    }
}
