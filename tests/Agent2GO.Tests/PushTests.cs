/*
 * Logs in and checks push handling. The Azure Notification Hub registration must carry the user's
 * tags. A colon-formatted chat payload delivered through GcmClient shows as a toast while the app
 * is open, and a plain text payload is posted as a notification.
 */
using System.Linq;
using Android.Content;
using Agent2GO.Droid;
using Agent2GO.Pages;
using Gcm.Client;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class PushTests
    {
        [Fact]
        public void LogInRegistersTagsWithHubAndPushedMessageReachesOpenPage()
        {
            var app = AppDriver.LogIn("zeynep", "zeynep123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);

            // The last registration on the "agent2go" hub is the one this login made.
            var registration = com.microsoft.windowsazure.messaging.NotificationHub.Hubs["agent2go"].Last();
            // The tags differ from those checked in the login test only in the uid tag.
            Assert.Equal(new[] { "cid_1", "uid_3", "region_avrupa", "merch" }, registration.getTags().Cast<string>());

            GcmClient.Deliver(MainActivity.CurrentActivity, new Intent().PutExtra("message", "1:Ayşe Demir:Depoya uğra|2026:12:25:10:00|0"));
            // The toast joins the sender name and the message text with a comma.
            AppDriver.RunUntil(() => AppDriver.LastToast == "Ayşe Demir,Depoya uğra");

            var log = AppDriver.DeviceLog(_ => GcmClient.Deliver(MainActivity.CurrentActivity, new Intent().PutExtra("message", "Yarın toplantı var")));
            Assert.Contains("notify 1 [Agent ToGO] Yarın toplantı var", log); // a plain message is posted as a notification
            AppDriver.ForgetSavedParameters();
        }
    }
}
