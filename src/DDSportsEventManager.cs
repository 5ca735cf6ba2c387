/// <summary>
/// Adds sports-specific enum overloads to the shared event hub, which it parameterises with itself.
/// It therefore uses the same singleton Instance as any call made through
/// DDEventManager&lt;DDSportsEventManager&gt;. Each method turns its enum member into its name with
/// ToString and forwards to the base string-keyed AddGenericEvent, AddObserver or RemoveObserver,
/// so sports events dispatch synchronously, like the base ones. Because only the name is kept,
/// equal member names across these enums, or across the base enums, share one observer list.
/// </summary>
public class DDSportsEventManager : DDEventManager<DDSportsEventManager>
{
    // Add Sports Type Generic Events
    public static void AddSportsEvent(DDSportsEvents eventName, object eventData = null) { DDSportsEventManager.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }

    // Add Sports Type Generic Observers
    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback
        , DDSportsEvents eventName)
    {
        return DDSportsEventManager.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }
    public static void AddObserver(IDDEventObserver observer, DDSportsEvents eventName) { DDSportsEventManager.AddObserver(observer, eventName.ToString()); }
    public static void RemoveObserver(IDDEventObserver observer, DDSportsEvents eventName) { DDSportsEventManager.RemoveObserver(observer, eventName.ToString()); }

    // Add Sports Tournaments Type Generic Events
    public static void AddSportsEvent(DDSportsTournamentEvents eventName, object eventData = null) { DDSportsEventManager.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }

    // Add Sports Tournaments Type Generic Observers
    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback
        , DDSportsTournamentEvents eventName)
    {
        return DDSportsEventManager.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }
    public static void AddObserver(IDDEventObserver observer, DDSportsTournamentEvents eventName) { DDSportsEventManager.AddObserver(observer, eventName.ToString()); }
    public static void RemoveObserver(IDDEventObserver observer, DDSportsTournamentEvents eventName) { DDSportsEventManager.RemoveObserver(observer, eventName.ToString()); }

    // Add Sports Resource Type Generic Events
    public static void AddSportsEvent(DDSportsResourceEvents eventName, object eventData = null) { DDSportsEventManager.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }

    // Add Sports Resource Type Generic Observers
    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback
        , DDSportsResourceEvents eventName)
    {
        return DDSportsEventManager.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }
    public static void AddObserver(IDDEventObserver observer, DDSportsResourceEvents eventName) { DDSportsEventManager.AddObserver(observer, eventName.ToString()); }
    public static void RemoveObserver(IDDEventObserver observer, DDSportsResourceEvents eventName) { DDSportsEventManager.RemoveObserver(observer, eventName.ToString()); }

    // Add Sports Ad Type Generic Events
    public static void AddSportsEvent(DDSportsAdEvents eventName, object eventData = null) { DDSportsEventManager.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }

    // Add Sports Ad Type Generic Observers
    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback
        , DDSportsAdEvents eventName)
    {
        return DDSportsEventManager.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }
    public static void AddObserver(IDDEventObserver observer, DDSportsAdEvents eventName) { DDSportsEventManager.AddObserver(observer, eventName.ToString()); }
    public static void RemoveObserver(IDDEventObserver observer, DDSportsAdEvents eventName) { DDSportsEventManager.RemoveObserver(observer, eventName.ToString()); }


    // Add Sports Practice Type Generic Events
    public static void AddSportsEvent(DDSportsPracticeEvents eventName, object eventData = null) { DDSportsEventManager.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }

    // Add Sports Practice Type Generic Observers
    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback
        , DDSportsPracticeEvents eventName)
    {
        return DDSportsEventManager.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }
    public static void AddObserver(IDDEventObserver observer, DDSportsPracticeEvents eventName) { DDSportsEventManager.AddObserver(observer, eventName.ToString()); }
    public static void RemoveObserver(IDDEventObserver observer, DDSportsPracticeEvents eventName) { DDSportsEventManager.RemoveObserver(observer, eventName.ToString()); }

    // Add Sports Gameplay Type Generic Events
    public static void AddSportsEvent(DDSportsGameplayEvents eventName, object eventData = null) { DDSportsEventManager.AddGenericEvent(new DDEvent(eventName.ToString(), eventData)); }

    // Add Sports Gameplay Type Generic Observers
    public static GenericObserver AddObserver(ObserverEventID idCallback, ObserverEventHappened eventFiredCallback,
		DDSportsGameplayEvents eventName) {
		return DDSportsEventManager.AddObserver(idCallback, eventFiredCallback, eventName.ToString());
    }
	
    public static void AddObserver(IDDEventObserver observer, DDSportsGameplayEvents eventName) { DDSportsEventManager.AddObserver(observer, eventName.ToString()); }
    public static void RemoveObserver(IDDEventObserver observer, DDSportsGameplayEvents eventName) { DDSportsEventManager.RemoveObserver(observer, eventName.ToString()); }
	
}
