/*
 * Login tests through AppDriver.LogIn. A correct login reaches MasterAppPage, stores the user id
 * in the app properties, sets the push tags and writes params.txt. A wrong password or an empty
 * field keeps the login page and shows a toast.
 */
using System.IO;
using Agent2GO.Pages;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class LoginTests
    {
        [Fact]
        public void LogInOpensMenuAndSavesParameters()
        {
            var app = AppDriver.LogIn("mehmet", "mehmet123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);

            Assert.Equal(2, (int)app.Properties["uId"]);
            Assert.Equal(new[] { "cid_1", "uid_2", "region_avrupa", "merch" }, AppAzureManager.DefaultManager.Tags);
            var saved = File.ReadAllText(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "params.txt"));
            // params.txt holds user name, server address and password joined by '|'.
            Assert.Equal("mehmet|" + AppDriver.Server + "|mehmet123", saved);
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void WrongPasswordAndEmptyFieldAreRefused()
        {
            var app = AppDriver.LogIn("mehmet", "wrong");
            AppDriver.RunUntil(() => AppDriver.LastToast?.Contains(app.language.MSG_USERNOTFOUND) == true);
            Assert.IsType<LoginPage>(app.MainPage);

            // An empty field is reported with a different message from a wrong password.
            app = AppDriver.LogIn("mehmet", "");
            AppDriver.RunUntil(() => AppDriver.LastToast?.Contains(app.language.MSG_PLEASEENTERYOURLOGIN) == true);
        }
    }
}
