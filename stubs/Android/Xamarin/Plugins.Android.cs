// Stand-ins for the Android parts of the Forms libraries: their Init calls only mark them ready,
// since nothing is drawn here; permissions are answered granted by the host stand-in.
using Android.App;
using Android.OS;

namespace Xamarin
{
    public static class FormsMaps
    {
        public static bool IsInitialized { get; private set; }
        public static void Init(Activity activity, Bundle bundle) { IsInitialized = true; }
    }
}

namespace Xamarin.Forms.Maps.Android
{
    public class MapRenderer : Platform.Android.ViewRenderer<Map, global::Android.Views.View> { }
}

namespace ImageCircle.Forms.Plugin.Droid
{
    public class ImageCircleRenderer
    {
        public static void Init() { }
    }
}

namespace Microsoft.WindowsAzure.MobileServices
{
    public static class CurrentPlatform
    {
        public static void Init() { }
    }
}

namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
        public static Activity Activity => System.Linq.Enumerable.LastOrDefault(Activity.Stack);
    }
}

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults) { }
    }
}
