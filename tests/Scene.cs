using UnityEngine;

// Builds objects as a Unity scene holds them: inactive, components added, serialized fields set, activated.
static class Scene
{
    public static T Add<T>(string name, params (string field, object value)[] fields) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var c = go.AddComponent<T>();
        foreach (var (field, value) in fields) UnityHost.Set(c, field, value);
        go.SetActive(true);
        return c;
    }

    // The boot scene's GameManager object with the core managers; Start and the Inits run in the first frames.
    public static GameManager Boot(params (string field, object value)[] fields)
    {
        var go = new GameObject("GameManager");
        go.SetActive(false);
        var gm = go.AddComponent<GameManager>();
        foreach (var (field, value) in fields) UnityHost.Set(gm, field, value);
        go.AddComponent<DDSportsEventManager>();
        go.AddComponent<TournamentSeasonManager>();
        go.AddComponent<TournamentRankManager>();
        go.AddComponent<PribevikRemoteSettingsManager>();
        go.AddComponent<AnalyticsManager>();
        go.SetActive(true);
        return gm;
    }

    // A child object under the parent, with these components.
    public static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static GameObject Child(Component parent, string name, params System.Type[] components) => Child(parent.gameObject, name, components);

    // Records the names (and payloads) of the events raised under these names.
    public static System.Collections.Generic.List<string> Listen(params string[] names)
    {
        var seen = new System.Collections.Generic.List<string>();
        foreach (var n in names)
            DDSportsEventManager.AddObserver(() => "test", e => seen.Add(e.EventName + (e.EventObject == null ? "" : ":" + e.EventObject)), n);
        return seen;
    }
}
