/*
 * Staff card tests for user pin 2. The first page's report tiles must be -98 followed by three
 * report ids. A report tile opens a report page whose HTML names the staff member, and tile -98
 * opens the staff card, whose duties button lists duty cards.
 */
using System.Linq;
using Agent2GO.Data;
using Agent2GO.Pages;
using TK.CustomMap;
using Xamarin.Forms;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class StaffCardTests
    {
        [Fact]
        public void StaffCardListsReportsOpensReportAndDuties()
        {
            var (app, _, map) = AppDriver.OpenMap();
            var mehmet = map.CustomPins.Cast<MapPin>().Single(p => p.Type == MarkerType.User && p.Id == 2);

            var (tiles, items) = AppDriver.ReportTiles(app, new StaffCardFirstPage(mehmet));
            Assert.Equal(new[] { -98, 1154, 1155, 1156 }, items.Select(i => i.Id));

            // items[1] is the first report tile.
            tiles.FlowPerformTap(items[1]);
            var report = (BrowserRPPage)app.MasterPage.Detail.Navigation.NavigationStack.Last();
            var url = ((UrlWebViewSource)AppDriver.Find<WebView>(report).Source).Url;
            var html = AppDriver.PageHtml(url);
            Assert.Contains("Mehmet Kaya", html);

            // Tile -98 opens the staff card page itself.
            tiles.FlowPerformTap(items[0]);
            var card = (StaffCardPage)app.MasterPage.Detail.Navigation.NavigationStack.Last();
            AppDriver.Click(AppDriver.Find<Button>(card, b => b.Text == app.language.BTN_DUTYS));
            AppDriver.RunUntil(() => card.Descendants().OfType<Templates.CardView>().Any());
            AppDriver.ForgetSavedParameters();
        }
    }
}
