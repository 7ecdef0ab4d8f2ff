using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Acr.UserDialogs;
using Android.OS;
using DLToolkit.Forms.Controls;
using Xamarin.Forms;
using Agent2GO.Data;
using Agent2GO.Pages;
using Agent2GO.Templates;
using TK.CustomMap;

namespace Agent2GO.Tests
{
    // Starts the program as the launcher does and works its pages as a user would.
    static class AppDriver
    {
        // The server replacement the tests talk to (.ci/run starts it).
        public static readonly string Server = Environment.GetEnvironmentVariable("AGENT2GO_SERVER") ?? "127.0.0.1:8080";

        public static Agent2GOApp Start()
        {
            ForgetSavedParameters();
            AppAzureManager.DefaultManager.Tags = null; // as in a new process
            Launcher.Program.Start();
            return (Agent2GOApp)Xamarin.Forms.Application.Current;
        }

        public static void ForgetSavedParameters()
        {
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            foreach (var f in new[] { "params.txt", "uparams.txt", "tags.txt" })
                File.Delete(Path.Combine(dir, f));
        }

        // Runs the main thread until the condition holds.
        public static void RunUntil(Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("condition not met");
                if (!Looper.MainLooper.RunPending())
                    Thread.Sleep(10);
            }
        }

        public static T Find<T>(Element root, Func<T, bool> match = null) where T : Element =>
            root.Descendants().OfType<T>().FirstOrDefault(e => match == null || match(e));

        public static void Click(Button button) => ((IButtonController)button).SendClicked();

        public static string LastToast => ((UserDialogsImpl)UserDialogs.Instance).LastToast;

        public static Agent2GOApp LogIn(string user, string password)
        {
            var app = Start();
            if (Environment.GetEnvironmentVariable("GEOLOCATOR_POSITION") != null)
                RunUntil(() => app.Latitude != 0); // the first fix, which the login sends
            var login = app.MainPage;
            var entries = login.Descendants().OfType<Entry>().ToList();
            entries[0].Text = user;
            entries[1].Text = password;
            entries[2].Text = Server;
            Click(Find<Agent2GOButton>(login));
            return app;
        }

        // Logs in as the manager at a position near her markers and waits for the map to show them.
        public static (Agent2GOApp App, MapPage Page, TKCustomMap Map) OpenMap()
        {
            Environment.SetEnvironmentVariable("GEOLOCATOR_POSITION", "41.0360,28.9850");
            var app = LogIn("ayse", "ayse123");
            RunUntil(() => app.MainPage is MasterAppPage);
            var page = (MapPage)((NavigationPage)((MasterAppPage)app.MainPage).Detail).CurrentPage;
            var map = Find<TKCustomMap>(page);
            RunUntil(() => map.CustomPins?.Any() == true);
            return (app, page, map);
        }

        // Searches from the map's search page and waits for the results.
        public static ListView Search(Agent2GOApp app, MapPage page, string text)
        {
            ((IMenuItemController)page.ToolbarItems.First(t => t.Text == "btnfind")).Activate();
            var search = (PointSearchPage)app.MasterPage.Detail.Navigation.NavigationStack.Last();
            var bar = Find<SearchBar>(search);
            bar.Text = text;
            ((ISearchBarController)bar).OnSearchButtonPressed();
            var results = Find<ListView>(search);
            RunUntil(() => results.ItemsSource != null);
            return results;
        }

        // Opens a card's report tiles and waits for them to come from the server.
        public static (FlowListView Tiles, List<MapPin> Items) ReportTiles(Agent2GOApp app, Page first)
        {
            app.MasterPage.OpenDetailPage(first);
            first.SendAppearing();
            var tiles = Find<FlowListView>(first);
            RunUntil(() => tiles.FlowItemsSource != null);
            return (tiles, tiles.FlowItemsSource.Cast<MapPin>().ToList());
        }

        // The decoded HTML of a page the server builds.
        public static string PageHtml(string url) => WebUtility.HtmlDecode(new WebClient { Encoding = Encoding.UTF8 }.DownloadString(url));

        // The device log written while the action runs; the action may read it as it grows.
        public static string DeviceLog(Action<StringWriter> action)
        {
            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            try { action(log); }
            finally { Console.SetOut(console); }
            return log.ToString();
        }
    }
}
