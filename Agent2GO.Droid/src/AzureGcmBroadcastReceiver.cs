/*
 * A GCM broadcast receiver, open only to senders holding the c2dm SEND permission, paired with
 * GcmService, using the gcm_sender_id string resource.
 */
using Android.App;
using Gcm.Client;

namespace Agent2GO.Droid
{
    [BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
    public class AzureGcmBroadcastReceiver : GcmBroadcastReceiverBase<GcmService>
    {
        public static string[] SENDER_IDS = { Application.Context.Resources.GetString(Resource.String.gcm_sender_id) };
    }
}
