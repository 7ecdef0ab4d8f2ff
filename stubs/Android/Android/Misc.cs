// Stand-in for the smaller Android namespaces of Mono.Android that the app calls (telephony,
// settings, URIs, media, web view settings, views and widgets, support notifications, Java.Net/Util).
using System;
using Android.App;
using Android.Content;

namespace Android
{
    public static class Resource
    {
        public static class Color { public const int Transparent = 17170445; }
        public static class Drawable { public const int SymActionEmail = 17301570; }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            // This device's ANDROID_ID: 16 hex digits made at random on first use and kept with the device's files.
            public static string GetString(Content.ContentResolver resolver, string name)
            {
                if (name != AndroidId)
                    return null;
                var file = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".android_id");
                if (!System.IO.File.Exists(file))
                    System.IO.File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                return System.IO.File.ReadAllText(file);
            }
        }
    }
}

namespace Android.Telephony
{
    public enum PhoneType { None = 0, Gsm = 1 }

    // The stand-in device is a phone with a GSM radio.
    public class TelephonyManager : Java.Lang.Object
    {
        public static TelephonyManager FromContext(Context context) => new TelephonyManager();
        public PhoneType PhoneType => PhoneType.Gsm;
        public string DeviceId => "000000000000000";
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }
}

namespace Android.Media
{
    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4 }

    public static class RingtoneManager
    {
        /// <summary>
        /// Ignores type, so ringtone and alarm get the notification sound's URI, unlike Android.
        /// </summary>
        public static Net.Uri GetDefaultUri(RingtoneType type) => Net.Uri.Parse("content://settings/system/notification_sound");
    }
}

namespace Android.Locations
{
    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context) { }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
    }
}

namespace Android.Widget
{
    public class ListView : Views.ViewGroup
    {
        public ListView(Context context) : base(context) { }
        public int SelectorId { get; private set; }
        public Graphics.Color CacheColorHint { get; set; }
        public void SetSelector(int resID) { SelectorId = resID; }
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public enum ZoomDensity { Far, Medium, Close }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; }
        public ZoomDensity DefaultZoom { get; set; }
    }

    public class WebView : Views.View
    {
        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
    }
}

namespace Android.Support.V4.App
{
    public static class NotificationCompat
    {
        public class Builder
        {
            readonly Notification notification = new Notification();
            public Builder(Context context) { }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetSmallIcon(int icon) { notification.Icon = icon; return this; }
            public Builder SetTicker(string text) { notification.Ticker = text; return this; }
            public Builder SetContentTitle(string text) { notification.Title = text; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            /// <summary>
            /// SetDefaults, SetSound and SetAutoCancel keep nothing, so a notification built here
            /// has no defaults, sound or auto-cancel.
            /// </summary>
            public Builder SetDefaults(int defaults) => this;
            public Builder SetSound(Net.Uri sound) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Notification Build() => notification;
        }
    }
}

namespace Java.Net
{
    public class URI : Lang.Object
    {
        readonly string text;
        /// <summary>
        /// System.Uri normalizes the text and throws UriFormatException for a relative reference.
        /// java.net.URI keeps the string and accepts relative references.
        /// </summary>
        public URI(string str) { text = new System.Uri(str).ToString(); }
        public override string ToString() => text;
    }
}

namespace Java.Util
{
    public class Date : Lang.Object
    {
        public Date() { }
        public Date(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Org.W3c.Dom
{
    public interface INode { }
    public interface IDocument : INode { }
    public interface IElement : INode { }
}
