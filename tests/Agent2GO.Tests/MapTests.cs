/*
 * Map page tests built on AppDriver.OpenMap, which returns the app, the map page and the map. They
 * check which pins load around the position, POI and staff panels, search, the group filter and a
 * staff member's route. Navigation is checked through the geo intents that DeviceLog captures.
 * Most checks poll with RunUntil because map data arrives asynchronously.
 */
using System;
using System.IO;
using System.Linq;
using Agent2GO.Data;
using Agent2GO.Pages;
using Agent2GO.Templates;
using TK.CustomMap;
using Xamarin.Forms;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class MapTests
    {
        [Fact]
        public void MapShowsMarkersAroundPositionAndNavigatesToSelectedPoi()
        {
            var (app, page, map) = AppDriver.OpenMap();

            var pins = map.CustomPins.Cast<MapPin>().ToList();
            var market = pins.Single(p => p.Id == 101);
            Assert.Equal(MarkerType.POI, market.Type);
            // These four bytes are the PNG file signature, so the POI's icon data is a PNG image.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, market.Data.IconData.Take(4));
            Assert.Contains(pins, p => p.Type == MarkerType.User && p.Id == 2);
            Assert.DoesNotContain(pins, p => p.Id == 104); // Kadıköy lies beyond the distance
            // The position sent at login must be among the user's coordinates stored for today.
            Assert.Contains(Agent2GOApp.ServiceManager.GetUserCoords(1, 1, DateTime.Today), c => c.Lat == 41.036 && c.Lng == 28.985); // sent at login

            // DeviceLog runs the action and returns what the device wrote meanwhile, here the VIEW
            // intent started by the Go button.
            var log = AppDriver.DeviceLog(_ =>
            {
                map.SelectedPin = market;
                AppDriver.Click(AppDriver.Find<Agent2GOButton>(page, b => b.Text == app.language.BTN_GO));
            });
            // The intent carries the POI's coordinates and title as a geo query.
            Assert.Contains("android.intent.action.VIEW dat=geo:0,0?q=41.0365,28.986 (Taksim Market)", log);
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void ResponsibleStaffOffTheMapShowsInStaffPanelAndGoNavigates()
        {
            var (app, page, map) = AppDriver.OpenMap();
            var results = AppDriver.Search(app, page, "Kadıköy Şarküteri");
            // Pin 104 is reachable only through search. The "SDE" button then opens an action
            // sheet of the POI's staff.
            results.SelectedItem = ((System.Collections.IEnumerable)results.ItemsSource).Cast<MapPin>().Single(p => p.Id == 104); // beyond the map's distance
            AppDriver.Click(AppDriver.Find<Agent2GOButton>(page, b => b.Text == "SDE"));
            var log = AppDriver.DeviceLog(_ =>
            {
                ((Acr.UserDialogs.UserDialogsImpl)Acr.UserDialogs.UserDialogs.Instance).LastActionSheet.Options.Single(o => o.Text == "Can Öztürk").Action();
                // With the staff panel open, the last Go button is the one that navigates to the
                // chosen staff member.
                AppDriver.Click(page.Descendants().OfType<Agent2GOButton>().Last(b => b.Text == app.language.BTN_GO));
            });
            Assert.Contains("geo:0,0?q=40.99,29.028 (Can", log);
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void FilterShowsOnlyMarkersOfSelectedGroups()
        {
            var (app, page, map) = AppDriver.OpenMap();
            ((IMenuItemController)page.ToolbarItems.First(t => t.Text == "btnfilter")).Activate();
            var filter = (MapFilterPage)app.MasterPage.Detail.Navigation.NavigationStack.Last();
            // Clearing all groups first leaves only the ones this test selects.
            AppDriver.Click(AppDriver.Find<Button>(filter, b => b.Text == "Tümünü Kaldır"));
            var items = ((System.Collections.IEnumerable)AppDriver.Find<ListView>(filter).ItemsSource).Cast<MapFilter>();
            items.Single(f => f.Type == MarkerType.POI && f.Title.Trim() == "Toptan").IsSelected = true;
            Assert.Single(items, f => f.Type == MarkerType.Step && f.Title == "Bölge"); // user groups named as a POI group, with
            var region = items.Single(f => f.Type == MarkerType.User && f.Group == "F1" && f.Title.Trim() == "Avrupa"); // a value a POI group has
            var team = items.Single(f => f.Type == MarkerType.Step && f.Title == "Ekip");
            team.IsSelected = true;
            filter.SetFlag(team.Index, true); // as its switch does: all teams, no other user group
            // Turning on all teams must clear the user group that shares a value with a POI group.
            Assert.False(region.IsSelected);
            AppDriver.Click(AppDriver.Find<Button>(filter, b => b.Text == "Uygula"));

            // After Apply, exactly pins 2, 3 and 103 stay visible.
            AppDriver.RunUntil(() => map.CustomPins.Cast<MapPin>().Where(p => p.IsVisible).Select(p => p.Id).OrderBy(i => i).SequenceEqual(new[] { 2, 3, 103 }));
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void SearchFindsPoiAndShowsItOnMap()
        {
            var (app, page, map) = AppDriver.OpenMap();
            var results = AppDriver.Search(app, page, "Şişli");
            var found = ((System.Collections.IEnumerable)results.ItemsSource).Cast<MapPin>().Single();
            Assert.Equal(103, found.Id);

            results.SelectedItem = found;
            // Choosing a result returns to the map page itself rather than pushing another page.
            Assert.Same(page, app.MasterPage.Detail.Navigation.NavigationStack.Last());
            Assert.NotNull(AppDriver.Find<Label>(page, l => l.Text == "Şişli Toptan" && l.IsVisible));
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void SearchResultChosenWhileServiceIsDownShowsErrorAndPanel()
        {
            var (app, page, map) = AppDriver.OpenMap();
            var results = AppDriver.Search(app, page, "Galata");

            Agent2GOApp.ServiceManager.SetUrl("127.0.0.1:9"); // nothing listens there
            // The URL is restored in finally so a throwing selection cannot leave later tests on
            // the unreachable address.
            try { results.SelectedItem = ((System.Collections.IEnumerable)results.ItemsSource).Cast<MapPin>().Single(); }
            finally { Agent2GOApp.ServiceManager.SetUrl(AppDriver.Server); }
            AppDriver.RunUntil(() => AppDriver.LastToast?.StartsWith("Ooops") == true);
            // Even with the service down, the panel still shows the chosen pin's title.
            Assert.NotNull(AppDriver.Find<Label>(page, l => l.Text == "Galata Büfe" && l.IsVisible));
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void SelectedStaffShowsTodaysRoute()
        {
            var (app, page, map) = AppDriver.OpenMap();
            map.SelectedPin = map.CustomPins.Cast<MapPin>().Single(p => p.Type == MarkerType.User && p.Id == 2);
            // The past button loads today's route of the selected staff member, which must give
            // four step markers and two routes.
            AppDriver.Click(AppDriver.Find<Button>(page, b => b.Text == app.language.BTN_PAST));

            AppDriver.RunUntil(() => map.CustomPins.Cast<MapPin>().Count(p => p.Type == MarkerType.Step) == 4);
            Assert.Equal(2, map.Routes.Count());
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void StaffPanelMessageOpensConversationTitledWithThatPerson()
        {
            var (app, page, map) = AppDriver.OpenMap();
            var staff = map.CustomPins.Cast<MapPin>().Single(p => p.Type == MarkerType.User && p.Id == 2);
            // A POI is selected first, so the panel must switch to the staff member. The test
            // waits for the staff title before clicking.
            map.SelectedPin = map.CustomPins.Cast<MapPin>().Single(p => p.Id == 101);
            map.SelectedPin = staff;
            AppDriver.RunUntil(() => AppDriver.Find<Label>(page, l => l.Text == staff.Title) != null);
            AppDriver.Click(AppDriver.Find<Button>(page, b => b.Text == app.language.BTN_SENDMSG));

            var conversation = (ChattingConvPage)app.MasterPage.Detail.Navigation.NavigationStack.Last();
            // The conversation opened from the panel is titled with the staff pin's title.
            Assert.Equal(staff.Title, conversation.Title);
            AppDriver.ForgetSavedParameters();
        }
    }
}
