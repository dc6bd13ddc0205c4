// Stand-in for the Flurry analytics plug-in: an analytics service is not rebuilt; it logs each call.
using UnityEngine;

public class FlurryAgent
{
    public static FlurryAgent Instance { get; } = new FlurryAgent();

    public void onStartSession(string apiKey) => Debug.Log("[Flurry] session started");
    public void logEvent(string eventName) => Debug.Log("[Flurry] event " + eventName);
    public void onEndSession() => Debug.Log("[Flurry] session ended");
}
