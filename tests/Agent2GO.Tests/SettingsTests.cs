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
            var app = AppDriver.LogIn("can", "can123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);
            var settings = new SettingsPage();
            ((MasterAppPage)app.MainPage).OpenDetailPage(settings);
            settings.SendAppearing();
            var entries = settings.Descendants().OfType<Entry>().ToList();
            entries[0].Text = "Cem";
            entries[1].Text = "Öz";
            AppDriver.Find<Slider>(settings).Value = 7;
            settings.SendDisappearing();

            var dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            Assert.Equal("7|1|-10", File.ReadAllText(Path.Combine(dir, "uparams.txt")));
            var user = Agent2GOApp.ServiceManager.GetUserInfo(1, 4);
            Assert.Equal("Cem", user.FistName);
            Assert.Equal("Öz", user.LastName);

            Launcher.Program.Start(); // the next start reads them back
            Assert.Equal(7, (int)Xamarin.Forms.Application.Current.Properties["prm_KM"]);
            AppDriver.ForgetSavedParameters();
        }
    }
}
