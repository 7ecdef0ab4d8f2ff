/*
 * Settings page tests. Edits are saved when the page disappears, both to uparams.txt and to the
 * server's user info, and the next Program.Start reads them back into the app properties. Picking
 * an avatar from the gallery uploads it, and the avatar the server returns changes.
 */
using System.IO;
using System.Linq;
using Agent2GO.Pages;
using Xamarin.Forms;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class SettingsTests
    {
        [Fact]
        public void LeavingSettingsSavesParametersAndUserInfoWhichComeBack()
        {
            var app = AppDriver.LogIn("can", "can&123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);
            var settings = new SettingsPage();
            ((MasterAppPage)app.MainPage).OpenDetailPage(settings);
            // Appearing and Disappearing are raised by hand. Disappearing is what triggers the
            // save checked below.
            settings.SendAppearing();
            var entries = settings.Descendants().OfType<Entry>().ToList();
            entries[0].Text = "Cem";
            entries[1].Text = "Öz";
            // The slider value 7 becomes the first field of uparams.txt.
            AppDriver.Find<Slider>(settings).Value = 7;
            settings.SendDisappearing();

            var dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            Assert.Equal("7|1|-10", File.ReadAllText(Path.Combine(dir, "uparams.txt")));
            var user = Agent2GOApp.ServiceManager.GetUserInfo(1, 4);
            Assert.Equal("Cem", user.FistName);
            Assert.Equal("Öz", user.LastName);

            // Program.Start rebuilds the app from the saved files, so prm_KM must hold the slider
            // value.
            Launcher.Program.Start(); // the next start reads them back
            Assert.Equal(7, (int)Xamarin.Forms.Application.Current.Properties["prm_KM"]);
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void AvatarPickedFromGalleryReachesServer()
        {
            var picture = Path.Combine(Path.GetTempPath(), "avatar-pick.png");
            using (var bitmap = new System.Drawing.Bitmap(40, 40))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap)) g.Clear(System.Drawing.Color.Red);
                bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            }
            // MEDIA_PICK_FILE points the gallery pick at the picture just written.
            System.Environment.SetEnvironmentVariable("MEDIA_PICK_FILE", picture);
            var app = AppDriver.LogIn("zeynep", "zeynep123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);
            var url = "http://" + AppDriver.Server + "/agent2gors/reqimg.aspx?avt=3&cid=1";
            // The avatar is downloaded first so RunUntil can wait until the server returns
            // different bytes.
            var before = new System.Net.WebClient().DownloadData(url);
            var settings = new SettingsPage();
            app.MasterPage.OpenDetailPage(settings);

            // Edit opens an action sheet. Its gallery option starts the pick.
            AppDriver.Click(AppDriver.Find<Button>(settings, b => b.Text == app.language.BTN_EDIT));
            ((Acr.UserDialogs.UserDialogsImpl)Acr.UserDialogs.UserDialogs.Instance).LastActionSheet.Options.Single(o => o.Text == "Galeri").Action();
            AppDriver.RunUntil(() => !new System.Net.WebClient().DownloadData(url).SequenceEqual(before));
            AppDriver.ForgetSavedParameters();
        }
    }
}
