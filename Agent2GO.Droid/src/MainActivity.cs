/*
 * Hosts the Xamarin.Forms app on Android and wires up its platform services. OnCreate initializes
 * Forms and the plugins, creates the ServiceManager with a SoapService, builds the app, links the
 * SoapService back to both the activity and the app, and then loads the app. The static
 * CurrentActivity is set in OnCreate and OnResume and cleared in OnPause and OnDestroy, so
 * GcmService treats the activity as reachable only while it is in the foreground. Push
 * registration starts at once when tags are already known; otherwise IsWaitingForAzureRegister is
 * set.
 */
using Android.App;
using Android.OS;
using Acr.UserDialogs;
using Android.Widget;
using Android;
using Android.Content.PM;
using Android.Content;
using Android.Provider;
using Android.Graphics;
using Android.Util;
using Android.Locations;
using Android.Runtime;

using System.IO;
using Agent2GO.Data;

using Plugin.Permissions;
using Xamarin.Forms;
using WindowsAzure.Messaging;
using Microsoft.WindowsAzure.MobileServices;

using Gcm.Client;
using Agent2GO.Helpers;
using ModernHttpClient;
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android;

namespace Agent2GO.Droid
{
    [Activity(Label = "Agent2GO", Icon = "@drawable/ic_launcher", Theme = "@style/MyTheme", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class MainActivity : FormsAppCompatActivity
    {
        public static MainActivity CurrentActivity { get; private set; }

        public bool IsWaitingForAzureRegister = false;
        Agent2GOApp app;

        protected override void OnCreate(Bundle bundle)
        {
            CurrentActivity = this;

            base.OnCreate(bundle);
            SetTheme(Resource.Style.MyTheme);

            // Forms.Init has to run before the Forms-based plugins are initialized and before
            // LoadApplication.
            Forms.Init(this, bundle);
            CurrentPlatform.Init();
            Xamarin.FormsMaps.Init(this, bundle);
            ImageCircle.Forms.Plugin.Droid.ImageCircleRenderer.Init();
            UserDialogs.Init(() => (Activity)Forms.Context);
            global::DLToolkit.Forms.Controls.FlowListView.Init();
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            // ServiceManager is assigned before the app is constructed, and the SoapService gets
            // its activity and app references only after both exist.
            Agent2GOApp.ServiceManager = new ServiceManager(new SoapService(), this);
            app = new Agent2GOApp();
            ((SoapService)Agent2GOApp.ServiceManager.soapService).activity = this;
            ((SoapService)Agent2GOApp.ServiceManager.soapService).app = app;

            LoadApplication(app);

            if (AppAzureManager.DefaultManager.Tags != null)
            {
                GcmService.Initialize(this);
                GcmService.Register(this);
            }
            else
            {
                IsWaitingForAzureRegister = true;
            }
        }

        /// <summary>
        /// Called by GcmService with a parsed chat message; ignored if the app has not been created
        /// yet.
        /// </summary>
        public void OnNotification(MsgConv message)
        {
            if (app != null)
            {
                app.OnNotification(message);
            }
        }

        public void CreateAndShowDialog(string message, string title)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetTitle(title);
            builder.Create().Show();
        }

        /// <summary>
        /// Forwards permission results to Plugin.Permissions so its pending requests can complete;
        /// the base implementation is not called.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnPause()
        {
            // Cleared so that messages arriving while the activity is paused become system
            // notifications.
            CurrentActivity = null;
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            CurrentActivity = this;
        }

        public override void OnBackPressed()
        {
            // The back press is swallowed unless the app reports DoBack as true.
            if (app.DoBack)
            {
                base.OnBackPressed();
            }
        }

        protected override void OnDestroy()
        {
            CurrentActivity = null;
            base.OnDestroy();
        }

        public void OnProviderDisabled(string provider) { }

        public void OnProviderEnabled(string provider) { }

        public void OnStatusChanged(string provider, Availability status, Bundle extras) { }
    }
}
