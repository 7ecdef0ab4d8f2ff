/*
 * Starting with no saved login parameters and an incomplete uparams.txt must still show LoginPage
 * inside MainActivity. The splash activity must be gone from the stack, and the parameter service
 * must be registered with DependencyService.
 */
using System.IO;
using System.Linq;
using Android.App;
using Agent2GO.Droid;
using Xamarin.Forms;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class StartTests
    {
        [Fact]
        public void StartShowsLoginPageInMainActivity()
        {
            // Saved parameters are cleared first so the start cannot log in on its own.
            AppDriver.ForgetSavedParameters();
            File.WriteAllText(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "uparams.txt"), "5|1"); // two of the three fields
            var top = Launcher.Program.Start();

            Assert.IsType<MainActivity>(top);
            Assert.DoesNotContain(Activity.Stack, a => a is SplashActivity);
            Assert.IsType<Pages.LoginPage>(Xamarin.Forms.Application.Current.MainPage);
            Assert.IsType<ParameterSaveAndLoad>(DependencyService.Get<Helpers.IParameterSaveAndLoad>());
            AppDriver.ForgetSavedParameters();
        }
    }
}
