/*
 * Application root that opens on the login page and keeps the device's latest GPS coordinates in
 * public fields. It also holds shared navigation and map state that other code reads and sets
 * through Application.Current. Location updates start in OnStart and OnResume. OnSleep stops them,
 * removes the handler and releases the native places API connection. OnNotification forwards
 * incoming messages to the current page, and a static service manager and a single AppAzureManager
 * instance are exposed.
 */
using Acr.UserDialogs;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;


using Agent2GO.Data;
using Agent2GO.Pages;
using Agent2GO.Templates;

using Xamarin.Forms;


namespace Agent2GO
{
    public class Agent2GOApp : Application
    {
        public const string AppName = "Agent2GO";
        public static ServiceManager ServiceManager { get; set; }
        #region declaration
        /// <summary>
        /// Latest device coordinates, overwritten by Current_PositionChanged on each position
        /// update; both stay 0 until the first update arrives.
        /// </summary>
        public double Latitude;
        public double Longitude;

        public Page ActivePage;
        public Page PrevModalPage;
        public Page ActiveModalPage;

        public MasterAppPage MasterPage;
        public MapFilterPage FilterPage;

        public int ActiveMapPinUserId = -1;
        public List<MapFilter> appliedFilters = new List<MapFilter>();
        public bool isDisableTapping = false;

        public Helpers.LanguageHelper language = new Helpers.LanguageHelper();

        public AppAzureManager AzureManager;
        #endregion
        public Agent2GOApp()
        {
            // Initialize Google GmsPlace API key
            TK.CustomMap.Api.Google.GmsPlace.Init("YOUR_GOOGLE_API_KEY");
            TK.CustomMap.Api.Google.GmsDirection.Init("YOUR_GOOGLE_API_KEY");
            // The root page of your application
            MainPage = new LoginPage(true);
        }

        protected async override void OnStart()
        {
            await StartListening();
            // Handle when your app starts
        }

        protected async override void OnSleep()
        {
            if (CrossGeolocator.Current.IsListening)
            {
                await CrossGeolocator.Current.StopListeningAsync();
            }

            CrossGeolocator.Current.PositionChanged -= Current_PositionChanged;

            // This releases API connection, so we don't have idle connections.
            TK.CustomMap.Api.TKNativePlacesApi.Instance.DisconnectAndRelease();

            // Handle when your app sleeps
        }

        protected async override void OnResume()
        {
            await StartListening();
            // Handle when your app resumes
        }

        /// <summary>
        /// ActivePage must be an Agent2GOPage whenever it is set; otherwise the as cast yields null
        /// and the call throws.
        /// </summary>
        public void OnNotification(MsgConv message)
        {
            if (ActivePage != null)
            {
                (ActivePage as Agent2GOPage).OnNotification(message);
            }
        }

        /// <summary>
        /// Pops the master page's detail stack only when both MasterPage and ActiveModalPage are
        /// set, does not await the pop, and returns false in every case.
        /// </summary>
        public bool DoBack //! page pop
        {
            get
            {
                if (MasterPage != null)
                {
                    if (ActiveModalPage != null)
                        MasterPage.Detail.Navigation.PopAsync();
                }

                return false;
            }
        }

        async Task StartListening()
        {

            // Asks the geolocator for fixes accurate to within 30 metres.
            CrossGeolocator.Current.DesiredAccuracy = 30;

            // A minimum distance of 0 reports movement of any size, and the true argument asks for
            // heading as well.
            await CrossGeolocator.Current.StartListeningAsync(2, 0, true);

            // Each call adds the handler once and OnSleep removes it, so sleep and resume cycles
            // keep a single subscription.
            CrossGeolocator.Current.PositionChanged += Current_PositionChanged;

        }

        void Current_PositionChanged(object sender, PositionEventArgs e)
        {
            var position = e.Position;
            Latitude = position.Latitude;
            Longitude = position.Longitude;
        }

    }

    public static class Constantsx
    {
        public static string ApplicationURL = "http://fieldagentapp.example";
    }

    public class AppAzureManager
    {
        public string[] Tags { get; set; }
        /// <summary>
        /// The single instance is created with the class; the private constructor and private
        /// setter make DefaultManager the only way to reach it.
        /// </summary>
        private static AppAzureManager defaultInstance = new AppAzureManager();

        private AppAzureManager()
        {
        }

        public static AppAzureManager DefaultManager
        {
            get
            {
                return defaultInstance;
            }
            private set
            {
                defaultInstance = value;
            }
        }

    }

}
