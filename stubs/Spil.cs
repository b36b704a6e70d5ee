// Stand-in for the Spil analytics service. Nothing is sent anywhere: each event is logged with its
// parameters.
using System.Collections.Generic;
using System.Linq;

public static class Spil
{
    public static void trackEvent(string eventName, Dictionary<string, string> parameters)
    {
        UnityEngine.Debug.Log("Spil: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}
