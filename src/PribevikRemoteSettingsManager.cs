/*
 * Passes Unity Remote Settings updates into the event system. Whichever of Init and the Updated
 * callback happens second publishes RemoteSettingsUpdated and logs a custom analytics event, so an
 * update that arrives before Init is not lost. Each later update publishes again. GetBool and
 * GetString return the caller's default when the key is absent.
 */
using UnityEngine;

public class PribevikRemoteSettingsManager : SingletonBase<PribevikRemoteSettingsManager> 
{
    private bool initialized = false;

    private bool updated = false;

    void OnEnable()
	{
	    // Subscribes on every enable; OnDisable unsubscribes.
	    RemoteSettings.Updated += new RemoteSettings.UpdatedEventHandler(HandleRemoteUpdate);
	}

	void OnDisable()
	{
	    // A new delegate for the same method on the same object compares equal, so this removes
	    // the handler that OnEnable added.
	    RemoteSettings.Updated -= new RemoteSettings.UpdatedEventHandler(HandleRemoteUpdate);
	}

	public System.Collections.IEnumerator Init () {
        initialized = true;
        //i.e. in case the value is first requested when running with the game application
        if (updated)
        {
            // Handles an update that arrived before Init ran; HandleRemoteUpdate handles the ones
            // that arrive after.
            DDEventManager<DDSportsEventManager>.AddGenericEvent(DDUnityEvents.RemoteSettingsUpdated);
            SingletonBase<AnalyticsManager>.Instance.LogEventCustom(AnalyticsManager.SportsCustomEventType.Test2,
                new System.Collections.Generic.Dictionary<string, string>() { { "TestVariable", RemoteSettings.GetString("TestVariable") } });
        }
        

        yield return null;
	}

    void HandleRemoteUpdate()
    {
        Debug.Log("UPDATED REMOTE");
        updated = true;
        //Update realted stuffs with remote changes
        if (initialized)
        {
            DDEventManager<DDSportsEventManager>.AddGenericEvent(DDUnityEvents.RemoteSettingsUpdated);
            SingletonBase<AnalyticsManager>.Instance.LogEventCustom(AnalyticsManager.SportsCustomEventType.Test2,
                new System.Collections.Generic.Dictionary<string, string>() { { "TestVariable", RemoteSettings.GetString("TestVariable") } });
        }

    }

    public bool GetBool(string key, bool defaultvalue)
    {
        if (RemoteSettings.HasKey(key))
        {
            return RemoteSettings.GetBool(key);
        }
        return defaultvalue;
    }

    public string GetString(string key, string defaultValue)
    {
        if (RemoteSettings.HasKey(key))
        {
            return RemoteSettings.GetString(key);
        }
        return defaultValue;
    }
}
