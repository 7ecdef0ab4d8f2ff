// Stand-in for the Gcm.Client library (Google Cloud Messaging client for Xamarin.Android). The
// GCM server can't be had here: Register hands a registration id made on this device to the app's
// GcmServiceBase, and Deliver hands a message (an Intent with its extras) to it, as GCM's broadcast
// through the app's receiver would.
using System;
using System.Linq;
using Android.App;
using Android.Content;

namespace Gcm.Client
{
    public abstract class GcmServiceBase : IntentService
    {
        protected GcmServiceBase(params string[] senderIds) { SenderIds = senderIds; }

        public string[] SenderIds { get; }

        protected abstract void OnRegistered(Context context, string registrationId);
        protected abstract void OnUnRegistered(Context context, string registrationId);
        protected abstract void OnMessage(Context context, Intent intent);
        protected virtual bool OnRecoverableError(Context context, string errorId) => true;
        protected abstract void OnError(Context context, string errorId);

        protected override void OnHandleIntent(Intent intent)
        {
            switch (intent.Action)
            {
                case GcmClient.ActionRegistration:
                    var id = intent.Extras?.GetString("registration_id");
                    if (id != null) OnRegistered(this, id);
                    else OnUnRegistered(this, intent.Extras?.GetString("unregistered"));
                    break;
                case GcmClient.ActionReceive:
                    OnMessage(this, intent);
                    break;
            }
        }

        internal void Handle(Intent intent) => OnHandleIntent(intent);
    }

    public abstract class GcmBroadcastReceiverBase<TService> : BroadcastReceiver where TService : GcmServiceBase, new()
    {
        /// <summary>
        /// Each broadcast builds a new service with new TService() and handles the intent on the
        /// caller's thread, where Android would start the IntentService on its worker thread.
        /// </summary>
        public override void OnReceive(Context context, Intent intent) => new TService().Handle(intent);
    }

    public static class GcmClient
    {
        public const string ActionRegistration = "com.google.android.c2dm.intent.REGISTRATION";
        public const string ActionReceive = "com.google.android.c2dm.intent.RECEIVE";

        static string registrationId;

        public static void CheckDevice(Context context) { }
        public static void CheckManifest(Context context) { }

        public static bool IsRegistered(Context context) => registrationId != null;

        public static void Register(Context context, params string[] senderIds)
        {
            registrationId = registrationId ?? "APA91" + Guid.NewGuid().ToString("N");
            Android.Util.Log.Info("GCM", "register senders " + string.Join(",", senderIds) + " -> " + registrationId);
            Broadcast(context, new Intent { Action = ActionRegistration }.PutExtra("registration_id", registrationId));
        }

        public static void UnRegister(Context context)
        {
            var id = registrationId;
            registrationId = null;
            Broadcast(context, new Intent { Action = ActionRegistration }.PutExtra("unregistered", id));
        }

        // A message from the GCM server to this device.
        public static void Deliver(Context context, Intent message)
        {
            message.Action = ActionReceive;
            Broadcast(context, message);
        }

        static Type[] Types(System.Reflection.Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        // The app's receivers, as its manifest names them.
        static void Broadcast(Context context, Intent intent)
        {
            // Every loaded assembly is searched, whether or not a manifest declares the receiver,
            // for classes whose direct base is GcmBroadcastReceiverBase<>.
            var receivers = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .Where(t => !t.IsAbstract && t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(GcmBroadcastReceiverBase<>));
            foreach (var receiver in receivers)
                ((BroadcastReceiver)Activator.CreateInstance(receiver)).OnReceive(context, intent);
        }
    }
}
