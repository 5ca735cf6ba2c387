// Stand-in for the outside analytics sink (not here): records each event for the host and logs it.
using System.Collections.Generic;
using UnityEngine;

public static class AnalyticsController
{
    public class Entry
    {
        public string Name;
        public string[] Values;
        public Dictionary<string, string> Parameters;
    }

    // Events in the order sent; cleared by UnityHost.Reset.
    public static readonly List<Entry> Events = new List<Entry>();

    static AnalyticsController()
    {
        UnityHost.Resetting += Events.Clear;
    }

    public static void Event(string name, string[] values, Dictionary<string, string> parameters)
    {
        Events.Add(new Entry { Name = name, Values = values, Parameters = parameters });
        var shown = new List<string>();
        foreach (var pair in parameters)
            shown.Add(pair.Key + "=" + pair.Value);
        Debug.Log("Analytics event " + name + " [" + string.Join(", ", values) + "] {" + string.Join(", ", shown) + "}");
    }
}
