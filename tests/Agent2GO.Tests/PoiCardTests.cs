/*
 * POI card tests for pin 103. The call button offers the POI's contact person in an action sheet
 * and dials through a DIAL intent, and the duties button lists the POI's duty cards. The report
 * tiles of the POI's first page open a report narrowed to that POI.
 */
using System;
using System.IO;
using System.Linq;
using Acr.UserDialogs;
using Agent2GO.Data;
using Agent2GO.Pages;
using TK.CustomMap;
using Xamarin.Forms;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class PoiCardTests
    {
        [Fact]
        public void PoiCardCallsContactPersonThroughDialer()
        {
            var (app, _, map) = AppDriver.OpenMap();
            var card = new PoiCardPage(app, map.CustomPins.Cast<MapPin>().Single(p => p.Id == 103));
            app.MasterPage.OpenDetailPage(card);
            var call = AppDriver.Find<Button>(card, b => b.Text == "Ara");
            // The call button is enabled only later, so the test waits for it.
            AppDriver.RunUntil(() => call.IsEnabled);

            var log = AppDriver.DeviceLog(written =>
            {
                AppDriver.Click(call);
                var sheet = ((UserDialogsImpl)UserDialogs.Instance).LastActionSheet;
                Assert.Equal(new[] { "Fatma Şahin (Satın Alma)" }, sheet.Options.Select(o => o.Text));
                sheet.Options[0].Action();
                // The DIAL intent is written after the action sheet option runs, so the test waits
                // inside DeviceLog until it appears.
                AppDriver.RunUntil(() => written.ToString().Contains("android.intent.action.DIAL"));
            });
            // The contact's phone number reaches the dialer as a tel: URI.
            Assert.Contains("dat=tel:02124445566", log);

            AppDriver.Click(AppDriver.Find<Button>(card, b => b.Text == app.language.BTN_DUTYS));
            AppDriver.RunUntil(() => card.Descendants().OfType<Templates.CardView>().Any()); // the POI's duties (GetPSDuties)
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void PoiReportsOpenNarrowedToThePoi()
        {
            var (app, _, map) = AppDriver.OpenMap();
            var (tiles, items) = AppDriver.ReportTiles(app, new PoiCardFirstPage(map.CustomPins.Cast<MapPin>().Single(p => p.Id == 103)));
            // The tile with id -98 comes first and the report ids follow, so items[1] is the first
            // report.
            Assert.Equal(new[] { -98, 1152, 1153 }, items.Select(i => i.Id));

            tiles.FlowPerformTap(items[1]);
            var report = (BrowserRPPage)app.MasterPage.Detail.Navigation.NavigationStack.Last();
            var url = ((UrlWebViewSource)AppDriver.Find<WebView>(report).Source).Url;
            var html = AppDriver.PageHtml(url);
            Assert.Contains("Görevler - Şişli Toptan", html);
            Assert.Contains("Sipariş kontrolü", html);
            // A duty belonging to another POI must not appear, which shows the report is narrowed
            // to this POI.
            Assert.DoesNotContain("Raf düzeni", html); // a duty of another POI
            AppDriver.ForgetSavedParameters();
        }
    }
}
