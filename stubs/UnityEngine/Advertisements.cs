// Stand-in for the Unity Ads package (UnityEngine.Advertisements). An ad service is not rebuilt: this serves
// the placements that the host names, reports them ready once Initialize has run, and shows no ad.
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
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        static bool initialized;

        public static void AddListener(IUnityAdsListener listener) => listeners.Add(listener);
        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            foreach (var l in listeners.ToArray())
                foreach (var p in ServedPlacements) Engine.Guard(() => l.OnUnityAdsReady(p));
        }
        public static bool IsReady(string placementId) => initialized && ServedPlacements.Contains(placementId);

        internal static void Reset()
        {
            ServedPlacements.Clear();
            listeners.Clear();
            initialized = false;
        }
    }
}
