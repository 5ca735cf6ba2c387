// Stand-in for the Unity Ads SDK 3.x (not here): an ad is ready once initialized; a shown ad reports its result at frame end.
//
// Host API: Advertisement.NextResult (result of the next shown ads, default Finished), Advertisement.Shown (placement ids
// shown, null = default placement), Advertisement.MetaDataSent (metadata in the order set). All reset by UnityHost.Reset.
using System;
using System.Collections.Generic;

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

    // Key/value settings of one category sent to the ads service.
    public class MetaData
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public MetaData(string category)
        {
            this.category = category;
        }

        public string category { get; private set; }

        public void Set(string key, object value)
        {
            _values[key] = value;
        }

        public object Get(string key)
        {
            object value;
            return _values.TryGetValue(key, out value) ? value : null;
        }
    }

    public static class Advertisement
    {
        public static ShowResult NextResult = ShowResult.Finished;
        public static readonly List<string> Shown = new List<string>();
        public static readonly List<MetaData> MetaDataSent = new List<MetaData>();
        private static readonly List<Action> _pendingResults = new List<Action>();

        static Advertisement()
        {
            UnityHost.Resetting += () =>
            {
                isInitialized = false;
                NextResult = ShowResult.Finished;
                Shown.Clear();
                MetaDataSent.Clear();
                _pendingResults.Clear();
            };
            // The ad plays over the game; its result arrives after Show has returned.
            UnityHost.FrameEnded += () =>
            {
                var results = _pendingResults.ToArray();
                _pendingResults.Clear();
                foreach (var result in results)
                    result();
            };
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = isInitialized ? NextResult : ShowResult.Failed;
            if (isInitialized)
                Shown.Add(placementId);
            if (showOptions != null && showOptions.resultCallback != null)
                _pendingResults.Add(() => showOptions.resultCallback(result));
        }

        public static void SetMetaData(MetaData metaData)
        {
            MetaDataSent.Add(metaData);
        }
    }
}
