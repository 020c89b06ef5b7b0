// Stand-in for the Google Analytics (v3) plug-in for Unity (GoogleAnalyticsV3, EventHitBuilder,
// AppViewHitBuilder). It is not the plug-in's code and sends nothing anywhere: every call is printed
// with Debug.Log, one line starting with "[GA]".
using UnityEngine;

public class EventHitBuilder
{
    private string category = string.Empty;
    private string action = string.Empty;
    private string label = string.Empty;
    private long value;

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        category = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        action = eventAction;
        return this;
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        label = eventLabel;
        return this;
    }

    public EventHitBuilder SetEventValue(long eventValue)
    {
        value = eventValue;
        return this;
    }

    public override string ToString()
    {
        return "category=" + category + " action=" + action + " label=" + label + " value=" + value;
    }
}

public class AppViewHitBuilder
{
    private string screenName = string.Empty;

    public AppViewHitBuilder SetScreenName(string name)
    {
        screenName = name;
        return this;
    }

    public override string ToString()
    {
        return screenName;
    }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession()
    {
        Debug.Log("[GA] StartSession");
    }

    public void StopSession()
    {
        Debug.Log("[GA] StopSession");
    }

    public void LogEvent(EventHitBuilder builder)
    {
        Debug.Log("[GA] LogEvent " + builder);
    }

    public void LogScreen(string title)
    {
        Debug.Log("[GA] LogScreen " + title);
    }

    public void LogScreen(AppViewHitBuilder builder)
    {
        Debug.Log("[GA] LogScreen " + builder);
    }

    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    {
        Debug.Log("[GA] LogTransaction id=" + transID + " affiliation=" + affiliation + " revenue="
            + revenue.ToString(System.Globalization.CultureInfo.InvariantCulture) + " tax="
            + tax.ToString(System.Globalization.CultureInfo.InvariantCulture) + " shipping="
            + shipping.ToString(System.Globalization.CultureInfo.InvariantCulture) + " currency=" + currencyCode);
    }

    public void LogException(string exceptionDescription, bool isFatal)
    {
        Debug.Log("[GA] LogException fatal=" + isFatal + " " + exceptionDescription);
    }
}
