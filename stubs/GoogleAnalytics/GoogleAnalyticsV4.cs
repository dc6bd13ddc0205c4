// Stand-in for the Google Analytics for Unity plug-in: an analytics service is not rebuilt; it logs each hit.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) =>
        Debug.Log("[GA] event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);

    public void LogScreen(string title) => Debug.Log("[GA] screen " + title);

    public void LogItem(string transID, string name, string sku, string category, double price, long quantity) =>
        Debug.Log("[GA] item " + transID + " " + name + " " + sku + " " + category + " " + price + " x" + quantity);

    public void LogSocial(string socialNetwork, string socialAction, string socialTarget) =>
        Debug.Log("[GA] social " + socialNetwork + " " + socialAction + " " + socialTarget);

    public void Dispose() => Debug.Log("[GA] dispose");
}
