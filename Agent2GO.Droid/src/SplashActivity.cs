/*
 * Launcher activity that shows the splash theme while the app starts, then opens MainActivity and
 * finishes itself. Because of this and NoHistory, pressing back from MainActivity does not return
 * to the splash screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

using Xamarin.Forms.Platform.Android;

namespace Agent2GO.Droid
{
    [Activity(Label = "Agent2GO", Icon = "@drawable/ic_launcher", Theme = "@style/CustomThemeSplash", MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class SplashActivity : FormsApplicationActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            Finish();                        
        }
    }
}
