// Stand-in for Unity's Android Java bridge (not here): a simulated device whose installed apps the host lists.
//
// Host API: AndroidJavaObject.InstalledPackages (package names; cleared by UnityHost.Reset).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    // A Java object of the simulated device, known by its class name.
    public class AndroidJavaObject
    {
        public static readonly List<string> InstalledPackages = new List<string>();

        static AndroidJavaObject()
        {
            UnityHost.Resetting += InstalledPackages.Clear;
        }

        private readonly string _className;

        /// <summary>
        /// Internal in this stub, so only the stub creates these; Unity's constructor is public.
        /// </summary>
        internal AndroidJavaObject(string className)
        {
            _className = className;
        }

        /// <summary>
        /// Answers only getPackageManager and getLaunchIntentForPackage and throws for anything
        /// else, whereas Unity invokes any named Java method.
        /// </summary>
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            object result;
            if (_className == "android.app.Activity" && methodName == "getPackageManager")
                result = new AndroidJavaObject("android.content.pm.PackageManager");
            else if (_className == "android.content.pm.PackageManager" && methodName == "getLaunchIntentForPackage")
                result = InstalledPackages.Contains((string)args[0]) ? new AndroidJavaObject("android.content.Intent") : null;
            else
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + _className + "." + methodName);
            return (ReturnType)result;
        }

        /// <summary>
        /// Only UnityPlayer.currentActivity exists in this stub; any other field throws.
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (FieldType)(object)new AndroidJavaObject("android.app.Activity");
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + _className + "." + fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
