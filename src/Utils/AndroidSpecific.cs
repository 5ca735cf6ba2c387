/*
 * Reports whether an Android package has a launch intent, used as the test for it being installed,
 * by calling into the Android package manager through Unity's Java bridge.
 */
using UnityEngine;

namespace Utils
{
    public class AndroidSpecific
    {
        public static bool IsAndroidPackageInstalled(string packageName)
        {
            AndroidJavaClass pluginClass;
            AndroidJavaObject activityObject;
            AndroidJavaObject packageManager;
            AndroidJavaObject launchIntent = null;
            AndroidJavaObject unityActivity;

            pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            unityActivity = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
            activityObject = unityActivity;
            packageManager = activityObject.Call<AndroidJavaObject>("getPackageManager");

            try
            {
                // Returns null when the package is absent or has no launcher activity, so such a
                // package reads as not installed.
                launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName);
            }
            catch (System.Exception e)
            {
                // A failed call is logged and treated as not installed.
                Debug.Log("getLaunchIntentForPackage Exception: " + e.Message);
            }

            if (launchIntent == null)
                return false;

            return true;
        }
    }
}
