/*
 * Opens the phone's dialer with the number filled in; ActionDial only prefills the number and
 * never places the call. Dial returns false when there is no Forms context or when
 * IsIntentAvailable finds neither a handler nor a phone radio.
 */
using System.Linq;

using Android.Content;
using Android.Telephony;

using Agent2GO.Data;
using Xamarin.Forms;

[assembly: Dependency(typeof(Agent2GO.Droid.PhoneDialer))]
namespace Agent2GO.Droid
{
    public class PhoneDialer : IDialer
    {
        public bool Dial(string number)
        {
            var context = Forms.Context;
            if (context == null)
                return false;

            var uri = Android.Net.Uri.Parse("tel:" + number);
            var intent = new Intent(Intent.ActionDial, uri);
            if (IsIntentAvailable(context, intent))
            {
                context.StartActivity(intent);
                return true;
            }

            return false;
        }

        public static bool IsIntentAvailable(Context context, Intent intent)
        {
            var packageManager = context.PackageManager;

            // Looks for services and activities that can handle the intent; any match is enough.
            var list = packageManager.QueryIntentServices(intent, 0)
                .Union(packageManager.QueryIntentActivities(intent, 0));
            if (list.Any())
                return true;

            // With no handler found, a device that has a phone radio is still treated as able to
            // dial.
            var manager = TelephonyManager.FromContext(context);
            return manager.PhoneType != PhoneType.None;
        }
    }
}
