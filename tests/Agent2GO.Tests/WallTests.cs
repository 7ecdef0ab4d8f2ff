/*
 * Wall tests that open the wall through menu id -20 and share comments. The first test checks that
 * the wall reloads with the new text. The second attaches a gallery picture, opens it full size by
 * tapping, and checks that the post's HTML holds an image link.
 */
using System.Linq;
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

            // The first toolbar item pushes the add-comment page.
            var add = (AddWallCommentPage)master.Detail.Navigation.NavigationStack.Last();
            AppDriver.Find<Entry>(add).Text = "Galata Büfe'de yeni stand kuruldu.";
            AppDriver.Click(AppDriver.Find<Button>(add, b => b.Text == app.language.BTN_SEND));
            var browser = AppDriver.Find<WebView>(wall);
            AppDriver.RunUntil(() => ((UrlWebViewSource)browser.Source).Url.Contains("&wgf=")); // reloaded after sharing
            var url = ((UrlWebViewSource)browser.Source).Url;
            // The server's wall HTML must contain the shared text.
            Assert.Contains("Galata Büfe'de yeni stand kuruldu.", AppDriver.PageHtml(url));
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void CommentWithGalleryPictureShowsFullSizeAndOnWall()
        {
            var picture = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wall-pick.png");
            // A blank 30 by 20 PNG is enough for the gallery pick.
            using (var bitmap = new System.Drawing.Bitmap(30, 20)) bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            System.Environment.SetEnvironmentVariable("MEDIA_PICK_FILE", picture);
            var app = AppDriver.LogIn("can", "can&123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);
            var menu = AppDriver.Find<ListView>(app.MasterPage.Master);
            AppDriver.RunUntil(() => menu.ItemsSource != null);
            menu.SelectedItem = ((System.Collections.IEnumerable)menu.ItemsSource).Cast<Data.GroupedMenuItem>().SelectMany(g => g).First(i => i.Id == -20);
            var wall = (MWallPage)((NavigationPage)app.MasterPage.Detail).CurrentPage;
            // The URL is read before posting and fetched again after sending.
            var url = ((UrlWebViewSource)AppDriver.Find<WebView>(wall).Source).Url; // the password holds '&'
            ((IMenuItemController)wall.ToolbarItems[0]).Activate();
            var add = (AddWallCommentPage)app.MasterPage.Detail.Navigation.NavigationStack.Last();
            ((IMenuItemController)add.ToolbarItems.First(t => t.Text == "btnphotog")).Activate();

            // The preview is the image that carries a gesture recognizer. The tap is retried on
            // each poll until the full-size page is on top.
            var image = AppDriver.Find<Image>(add, i => i.GestureRecognizers.Count > 0);
            AppDriver.RunUntil(() =>
            {
                ((TapGestureRecognizer)image.GestureRecognizers[0]).SendTapped(image);
                return app.MasterPage.Detail.Navigation.NavigationStack.Last() is ImageFullPage;
            });
            // The full-size page is popped so the add-comment page is on top again before sending.
            app.MasterPage.Detail.Navigation.PopAsync();

            AppDriver.Find<Entry>(add).Text = "Kadıköy vitrini";
            AppDriver.Click(AppDriver.Find<Button>(add, b => b.Text == app.language.BTN_SEND));
            var html = "";
            // html is assigned inside the lambda, so the last fetched page is kept for the checks
            // below.
            AppDriver.RunUntil(() => (html = AppDriver.PageHtml(url)).Contains("Kadıköy vitrini"));
            // Only the text from this post up to its next closing div is searched, so the image
            // link must belong to this post.
            var post = html.Substring(html.IndexOf("Kadıköy vitrini"));
            Assert.Contains("reqimg.aspx?wall=", post.Substring(0, post.IndexOf("</div>")));
            AppDriver.ForgetSavedParameters();
        }
    }
}
