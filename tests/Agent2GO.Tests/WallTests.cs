using System.Linq;
using System.Net;
using System.Text;
using Agent2GO.Pages;
using Xamarin.Forms;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class WallTests
    {
        [Fact]
        public void SharedCommentShowsOnWall()
        {
            var app = AppDriver.LogIn("mehmet", "mehmet123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);
            var master = (MasterAppPage)app.MainPage;
            var menu = AppDriver.Find<ListView>(master.Master);
            AppDriver.RunUntil(() => menu.ItemsSource != null);
            menu.SelectedItem = ((System.Collections.IEnumerable)menu.ItemsSource).Cast<Data.GroupedMenuItem>().SelectMany(g => g).First(i => i.Id == -20);
            var wall = (MWallPage)((NavigationPage)master.Detail).CurrentPage;
            ((IMenuItemController)wall.ToolbarItems[0]).Activate();

            var add = (AddWallCommentPage)master.Detail.Navigation.NavigationStack.Last();
            AppDriver.Find<Entry>(add).Text = "Galata Büfe'de yeni stand kuruldu.";
            AppDriver.Click(AppDriver.Find<Button>(add, b => b.Text == app.language.BTN_SEND));
            AppDriver.RunUntil(() => AppDriver.LastToast == app.language.MSG_SHAREOK);

            var url = ((UrlWebViewSource)AppDriver.Find<WebView>(wall).Source).Url;
            Assert.Contains("&wgf=", url);
            var html = new WebClient { Encoding = Encoding.UTF8 }.DownloadString(url);
            Assert.Contains("Galata Büfe'de yeni stand kuruldu.", WebUtility.HtmlDecode(html));
            AppDriver.ForgetSavedParameters();
        }
    }
}
