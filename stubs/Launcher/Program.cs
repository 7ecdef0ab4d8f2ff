// Stand-in for the Android launcher (no device here): loads the app, starts the activity its
// manifest marks MainLauncher, then runs the main thread's loop until Ctrl+C.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace Agent2GO.Launcher
{
    public static class Program
    {
        public static Activity Start()
        {
            var app = Assembly.Load("Agent2GO.Droid");
            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Context.StartActivity(new Intent(Application.Context, launcher));
            return Activity.Stack.LastOrDefault();
        }

        public static void Main(string[] args)
        {
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; Looper.MainLooper.Quit(); };
            Looper.MainLooper.Post(() => Start());
            Looper.MainLooper.Loop();
        }
    }
}
