// Stand-in for Android.App, Android.Content and Android.OS of Mono.Android (no Android device on
// these machines). It does the host's part: StartActivity creates the named activity and runs its
// lifecycle; an intent for another app, a dialog or a notification is written as a device log line.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Writes to standard output as an "I/tag: message" line instead of to logcat, and returns
        /// nothing, where Android's Log.Info returns the number of bytes written.
        /// </summary>
        public static void Info(string tag, string message) => Console.WriteLine("I/" + tag + ": " + message);
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Permission { get; set; }
    }

    public static class Application
    {
        public static Context Context { get; } = new ContextWrapper();
    }

    public class Activity : ContextWrapper
    {
        // Activities started and not finished, the top one last.
        public static readonly List<Activity> Stack = new List<Activity>();

        public Intent Intent { get; internal set; }
        public bool IsFinishing { get; private set; }
        public int ThemeId { get; private set; }

        public virtual void SetTheme(int resId) { ThemeId = resId; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        public virtual void OnBackPressed() { Finish(); }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        // The host's launch of an activity: create, start, resume, pausing the one below.
        internal static Activity Launch(Type type, Intent intent)
        {
            var top = Stack.LastOrDefault();
            var activity = (Activity)System.Activator.CreateInstance(type);
            activity.Intent = intent;
            Util.Log.Info("ActivityManager", "START " + type.FullName);
            top?.OnPause();
            Stack.Add(activity);
            activity.OnCreate(null);
            // An activity that calls Finish inside OnCreate is destroyed at once by Finish through
            // OnPause, OnStop and OnDestroy. Android skips straight to onDestroy in that case.
            if (activity.IsFinishing)
                return activity;
            activity.OnStart();
            activity.OnResume();
            if (top != null && (top.IsFinishing || top.GetType().GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().Any(a => a.NoHistory)))
                top.Destroy();
            return activity;
        }

        public void Finish()
        {
            IsFinishing = true;
            // Only the removed activity gets callbacks here: the one below it is never restarted
            // or resumed, as Android would do. A Finish on an activity that is not on top only
            // sets IsFinishing.
            if (Stack.LastOrDefault() == this)
                Destroy();
        }

        void Destroy()
        {
            if (!Stack.Remove(this))
                return;
            Util.Log.Info("ActivityManager", "DESTROY " + GetType().FullName);
            OnPause();
            OnStop();
            OnDestroy();
        }
    }

    public class Service : ContextWrapper { }

    public class IntentService : Service
    {
        protected virtual void OnHandleIntent(Intent intent) { }
    }

    public class AlertDialog
    {
        string title, message;

        public void Show() => Util.Log.Info("AlertDialog", title + ": " + message);

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();
            public Builder(Context context) { }
            public Builder SetMessage(string message) { dialog.message = message; return this; }
            public Builder SetTitle(string title) { dialog.title = title; return this; }
            public AlertDialog Create() => dialog;
        }
    }

    [Flags]
    public enum NotificationDefaults { Sound = 1, Vibrate = 2, Lights = 4, All = -1 }

    public class Notification
    {
        public string Ticker, Title, Text;
        public int Icon;
        public PendingIntent ContentIntent;
    }

    public class NotificationManager
    {
        public void Notify(int id, Notification notification) =>
            Util.Log.Info("NotificationManager", "notify " + id + " [" + notification.Title + "] " + notification.Text);
    }

    public class PendingIntent
    {
        public Intent Intent { get; private set; }
        /// <summary>
        /// Ignores requestCode and flags, and every call gives a new object. Android uses these to
        /// match and update earlier pending intents.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, int flags) => new PendingIntent { Intent = intent };
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string TelephonyService = "phone";
        public const string NotificationService = "notification";

        public virtual Resources Resources => Resources.System;
        public virtual PackageManager PackageManager { get; } = new PackageManager();
        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();

        public virtual object GetSystemService(string name)
        {
            switch (name)
            {
                case TelephonyService: return Telephony.TelephonyManager.FromContext(this);
                case NotificationService: return new App.NotificationManager();
            }
            return null;
        }

        // An intent names an activity of this program (started here) or asks another app (logged).
        public virtual void StartActivity(Intent intent)
        {
            if (intent.Component != null)
                App.Activity.Launch(intent.Component, intent);
            else
                Util.Log.Info("ActivityManager", "START " + intent.Action + " dat=" + intent.Data);
        }
    }

    public class ContextWrapper : Context { }

    public class ContentResolver : Java.Lang.Object { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";

        public Intent() { }
        public Intent(Context context, Type type) { Component = type; }
        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }

        public Type Component { get; }
        public string Action { get; set; }
        public Net.Uri Data { get; }
        public Bundle Extras { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            (Extras = Extras ?? new Bundle()).PutString(name, value);
            return this;
        }
    }

    public class BroadcastReceiver : Java.Lang.Object
    {
        public virtual void OnReceive(Context context, Intent intent) { }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { None = 0 }

    public class ResolveInfo : Java.Lang.Object { }

    // Other apps on this device: none, so no activity or service answers an intent.
    public class PackageManager : Java.Lang.Object
    {
        public IList<ResolveInfo> QueryIntentServices(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public void PutString(string key, string value) => values[key] = value;
        public string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;
        public ICollection<string> KeySet() => values.Keys;
    }

    public static class Build
    {
        // The serial of this stand-in device: the machine's name.
        public static string Serial => Environment.MachineName;
    }
}
