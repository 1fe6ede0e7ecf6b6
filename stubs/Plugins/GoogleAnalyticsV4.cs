// Stand-in for the Google Analytics V4 plug-in, an analytics service that is not rebuilt: every hit
// is recorded in memory, so the host can show it.
using System.Collections.Generic;
using UnityEngine;

public class ItemHitBuilder { }

public class TransactionHitBuilder { }

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static readonly List<string> Hits = new List<string>();

    public void StartSession() { Hits.Add("session start"); }
    public void StopSession() { Hits.Add("session stop"); }
    public void LogScreen(string title) { Hits.Add("screen " + title); }
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) { Hits.Add("event " + eventCategory + " " + eventAction + " " + eventLabel + " " + value); }
    public void LogItem(ItemHitBuilder builder) { Hits.Add("item"); }
    public void LogTransaction(TransactionHitBuilder builder) { Hits.Add("transaction"); }
    public void DispatchHits() { }
    public void Dispose() { }
}
