// Stand-in for the Unity engine's Android bridge, on a stand-in device: an Intent keeps what is
// put in it, and the current activity keeps each intent it starts. No app is opened.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    /// <summary>
    /// The device: the packages installed on it (none unless the host installs one) and the
    /// intents started on it.
    /// </summary>
    public static class AndroidDevice
    {
        public static readonly HashSet<string> installedPackages = new HashSet<string>();
        public static readonly List<AndroidJavaObject> startedActivities = new List<AndroidJavaObject>();
        internal static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

        /// <summary>
        /// An intent restricted to a package that is not installed finds no activity and throws.
        /// </summary>
        internal static void StartActivity(AndroidJavaObject intent)
        {
            if (intent.fields.TryGetValue("package", out var package) && !installedPackages.Contains((string)package))
                throw new AndroidJavaException("android.content.ActivityNotFoundException: " + package);
            startedActivities.Add(intent);
        }
    }

    public class AndroidJavaObject
    {
        public readonly string className;

        /// <summary>
        /// An intent's "action", "type", "package" and its extras by their keys.
        /// </summary>
        public readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public void Call(string methodName, params object[] args) => Call<AndroidJavaObject>(methodName, args);

        /// <summary>
        /// An Intent's setters return the intent; an activity's startActivity starts one.
        /// </summary>
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setAction": fields["action"] = args[0]; break;
                case "setType": fields["type"] = args[0]; break;
                case "setPackage": fields["package"] = args[0]; break;
                case "putExtra": fields[(string)args[0]] = args[1]; break;
                case "startActivity": AndroidDevice.StartActivity((AndroidJavaObject)args[0]); break;
                default: throw new AndroidJavaException(className + " has no method " + methodName);
            }
            return (ReturnType)(object)this;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>
        /// UnityPlayer's currentActivity, or an Intent constant: ACTION_SEND is
        /// "android.intent.action.SEND", EXTRA_TEXT is "android.intent.extra.TEXT".
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (fieldName == "currentActivity") return (FieldType)(object)AndroidDevice.currentActivity;
            string[] parts = fieldName.Split('_', 2);
            return (FieldType)(object)("android.intent." + parts[0].ToLowerInvariant() + "." + parts[1]);
        }

        /// <summary>
        /// Intent.createChooser: a chooser intent that wraps the intent with its title.
        /// </summary>
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            if (methodName != "createChooser") throw new AndroidJavaException(className + " has no method " + methodName);
            var chooser = new AndroidJavaObject("android.content.Intent");
            chooser.fields["action"] = "android.intent.action.CHOOSER";
            chooser.fields["android.intent.extra.INTENT"] = args[0];
            chooser.fields["android.intent.extra.TITLE"] = args[1];
            return (ReturnType)(object)chooser;
        }
    }
}
