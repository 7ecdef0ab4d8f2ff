/*
 * Registers the device for push messages through GCM and an Azure Notification Hub, and turns
 * incoming messages into chat updates or system notifications. Initialize must run before a
 * registration arrives, because OnRegistered and OnUnRegistered do nothing while the static hub is
 * null. MainActivity calls Initialize and then Register once tags are known; GcmClient later calls
 * OnRegistered with the device ID, which is then registered under
 * AppAzureManager.DefaultManager.Tags. OnMessage hands the "message" extra to CreateNotification,
 * which passes a parsed MsgConv to the foreground activity or, when no activity is current, posts
 * a notification.
 */
using System;
using WindowsAzure.Messaging;

using Android.App;
using Android.Content;
using Android.Util;
using Android.OS;

using Gcm.Client;
using Agent2GO.Data;

namespace Agent2GO.Droid
{
    [Service]
    public class GcmService : GcmServiceBase
    {
        /// <summary>
        /// Static so that the hub set up by the static Initialize is seen by the service instances
        /// GcmClient creates; it stays null until Initialize runs.
        /// </summary>
        private static NotificationHub hub;

        public static void Initialize(Context context)
        {
            // Builds a listen-only shared access connection string from a fixed namespace URI and
            // a key read from the app's string resources.
            var cs = ConnectionString.CreateUsingSharedAccessKeyWithListenAccess(
                            new Java.Net.URI("sb://agent-push.servicebus.example/"),
                            context.Resources.GetString(Resource.String.hub_listen_key));
            hub = new NotificationHub(context.Resources.GetString(Resource.String.hub_name), cs, context);

        }
        public static void Register(Context context)
        {
            GcmClient.Register(context, AzureGcmBroadcastReceiver.SENDER_IDS);
        }

        /// <summary>
        /// Uses the same sender IDs that Register passes to GcmClient.
        /// </summary>
        public GcmService()
            : base(AzureGcmBroadcastReceiver.SENDER_IDS)
        {
        }

        protected override void OnRegistered(Context context, string registrationId)
        {
            if (hub != null) // did not come from main activity
            {
                // It is recommended to unregister first to prevent duplicate registration in case the device missed to receive
                // a previous notification that the registration ID has changed
                try
                {
                    // Any exception is swallowed so that a failed cleanup never prevents the
                    // registration that follows.
                    hub.UnregisterAll(registrationId);
                }
                catch
                {
                }

                hub.Register(registrationId, AppAzureManager.DefaultManager.Tags);
            }
        }

        protected override void OnUnRegistered(Context context, string registrationId)
        {
            if (hub != null)
            {
                hub.Unregister();
            }
        }

        protected override void OnMessage(Context context, Intent intent)
        {
            if (intent != null && intent.Extras != null)
            {
                var message = intent.Extras.GetString("message");
                // Only the "message" extra drives the UI; every extra, including this one, is also
                // written to the console below.
                if (!string.IsNullOrEmpty(message)) { this.CreateNotification(message); }

                foreach (var key in intent.Extras.KeySet())
                {
                    Console.WriteLine("Key: {0}, Value: {1}", key, intent.Extras.GetString(key));
                }
            }
        }

        protected override bool OnRecoverableError(Context context, string errorId)
        {
            return true;
        }

        protected override void OnError(Context context, string errorId)
        {
        }

        private void CreateNotification(string message)
        {
            // A structured message has the form "id:name:text|year:month:day:hour:minute|type";
            // for example "7:Desk:hi: all|...|3" yields WhomId 7, WhomName "Desk", Msg "hi: all"
            // and Typ 3. Anything with fewer than three parts is shown as a raw notification.
            var parts = message.Split('|');
            if (parts.Length > 2)
            {
                var dateParts = parts[1].Split(':');
                // Date fields are read in the order year, month, day, hour, minute, with seconds
                // fixed at 0.
                var tarih = new DateTime(Convert.ToInt32(dateParts[0]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[3]), Convert.ToInt32(dateParts[4]), 0);

                // CurrentActivity is non-null only while MainActivity is in the foreground, so a
                // running app gets the message in-app instead of as a notification.
                if (MainActivity.CurrentActivity != null)
                {
                    // Age is measured against local time: 2 days or more shows the date as
                    // dd.MM.yyyy, 1 to 2 days shows the fixed word below, and less than a day
                    // shows HH:mm; a message 30 hours old therefore gets the fixed word.
                    var age = DateTime.Now - tarih;
                    var timeText = "";
                    if (age.TotalDays >= 2)
                    {
                        timeText = string.Format("{0:dd.MM.yyyy}", tarih);
                    }
                    else if (age.TotalDays >= 1)
                    {
                        timeText = "Dün";
                    }
                    else
                    {
                        timeText = string.Format("{0:HH:mm}", tarih);
                    }

                    // Splitting with a limit of 3 keeps any colons inside the text, so only the
                    // first two colons separate id and name.
                    var chatMessage = new MsgConv() { Color = Xamarin.Forms.Color.FromHex("#fff"), HO = Xamarin.Forms.LayoutOptions.StartAndExpand, Time = timeText, Msg = parts[0].Split(new[] { ':' }, 3)[2], WhomId = Convert.ToInt32(parts[0].Split(':')[0]), WhomName = parts[0].Split(':')[1], Typ = Convert.ToInt32(parts[2]) };

                    MainActivity.CurrentActivity.OnNotification(chatMessage);
                }
                else
                {
                    // In the background the notification shows "name:text" taken from the first
                    // part; tapping it opens MainActivity.
                    var notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;

                    var uiIntent = new Intent(this, typeof(MainActivity));
                    var notification = new Android.Support.V4.App.NotificationCompat.Builder(this)
                        .SetContentIntent(PendingIntent.GetActivity(this, 0, uiIntent, 0))
                        .SetSmallIcon(global::Android.Resource.Drawable.SymActionEmail) // üst bar
                        .SetTicker("Agent ToGO")
                        .SetContentTitle("Agent ToGO")
                        .SetContentText(parts[0].Split(':')[1] + ":" + parts[0].Split(new[] { ':' }, 3)[2])
                        .SetDefaults((int)(NotificationDefaults.Sound | NotificationDefaults.Vibrate))
                        .SetSound(Android.Media.RingtoneManager.GetDefaultUri(Android.Media.RingtoneType.Notification))
                        .SetAutoCancel(true)
                        .Build();
                    // Notification ID 1 is fixed, so each new notification replaces the previous
                    // one.
                    notificationManager.Notify(1, notification);

                }
            }
            else
            {
                // Fallback for unstructured messages: the whole message becomes the notification
                // text.
                var notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;

                var uiIntent = new Intent(this, typeof(MainActivity));
                var notification = new Android.Support.V4.App.NotificationCompat.Builder(this)
                    .SetContentIntent(PendingIntent.GetActivity(this, 0, uiIntent, 0))
                    .SetSmallIcon(global::Android.Resource.Drawable.SymActionEmail)
                    .SetTicker("Agent ToGO")
                    .SetContentTitle("Agent ToGO")
                    .SetContentText(message)
                    .SetDefaults((int)(NotificationDefaults.Sound | NotificationDefaults.Vibrate))
                    .SetSound(Android.Media.RingtoneManager.GetDefaultUri(Android.Media.RingtoneType.Notification))
                    .SetAutoCancel(true)
                    .Build();
                notificationManager.Notify(1, notification);
            }
        }
    }
}
