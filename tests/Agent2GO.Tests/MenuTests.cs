/*
 * Logs in and checks the side menu: the item titles of its second group and the unread counter on
 * its button. It then selects menu items by id and checks which page becomes the detail. The
 * server report page is checked through its HTML, and id -50 logs out to LoginPage.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Agent2GO.Data;
using Agent2GO.Pages;
using Xamarin.Forms;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class MenuTests
    {
        [Fact]
        public void MenuShowsItemsReportsAndCountsAndOpensDetailPages()
        {
            var app = AppDriver.LogIn("ayse", "ayse123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);
            var master = (MasterAppPage)app.MainPage;
            var menu = AppDriver.Find<ListView>(master.Master);
            AppDriver.RunUntil(() => menu.ItemsSource != null);
            var groups = (ObservableCollection<GroupedMenuItem>)menu.ItemsSource;
            Assert.Equal(new[] { "Personel Durumu", "Günlük Ziyaretler" }, groups[1].Select(i => i.Title));
            var chats = AppDriver.Find<Button>(master.Master);
            // The button's text is the unread count. TryParse fails until a number is shown.
            AppDriver.RunUntil(() => int.TryParse(chats.Text, out var unread) && unread > 0); // Ayşe has unread messages

            var pages = new Dictionary<int, System.Type> { { -20, typeof(MWallPage) }, { -25, typeof(ChattingPage) }, { -30, typeof(DutiesPage) }, { 1150, typeof(BrowserPage) }, { -10, typeof(MapPage) } };
            foreach (var page in pages)
            {
                menu.SelectedItem = groups.SelectMany(g => g).First(i => i.Id == page.Key);
                // The type is checked right after the selection without RunUntil, so the detail
                // page must already be replaced by the time SelectedItem is set.
                Assert.IsType(page.Value, ((NavigationPage)master.Detail).CurrentPage);
                if (page.Key == 1150) // the report page comes from the server
                {
                    var url = ((UrlWebViewSource)AppDriver.Find<WebView>(((NavigationPage)master.Detail).CurrentPage).Source).Url;
                    Assert.Contains("Personel Durumu", AppDriver.PageHtml(url));
                }
            }
            // Id -50 in the first group leaves the master page for LoginPage.
            menu.SelectedItem = groups[0].First(i => i.Id == -50);
            Assert.IsType<LoginPage>(app.MainPage);
            AppDriver.ForgetSavedParameters();
        }
    }
}
