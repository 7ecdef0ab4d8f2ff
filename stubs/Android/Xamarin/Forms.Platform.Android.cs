// Stand-in for Xamarin.Forms.Platform.Android (no Android device on these machines): Forms.Init gives
// Xamarin.Forms its platform services (the main-thread loop of Android.OS.Looper, timers, sizes) and
// the system resources, and registers the app's [ExportRenderer] and [Dependency] types; the
// activities load the Application. Renderers are bases only: nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    /// <summary>
    /// Gives Xamarin.Forms platform services that need no device: Forms.Init installs them and
    /// registers the exported renderers, FormsApplicationActivity starts the Application and sends
    /// Appearing to each main page, and Looper.MainLooper stands for the main thread, running
    /// posted actions and due timers whenever Loop or RunPending is called. Renderers only keep
    /// their element and native control.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        public static Context Context { get; private set; }
        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
                return;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            // The platform's alert dialog: written to the device log, the user taking the accept button.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, args) =>
            {
                global::Android.Util.Log.Info("AlertDialog", args.Title + ": " + args.Message + " -> " + (args.Accept ?? args.Cancel));
                args.SetResult(args.Accept != null);
            });
            IsInitialized = true;
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class AndroidDeviceInfo : DeviceInfo
        {
            /// <summary>
            /// Fixed sizes and scale, where Xamarin.Forms on a device reads them from the display's
            /// metrics.
            /// </summary>
            public override Size PixelScreenSize => new Size(720, 1280);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 2;
        }

        class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !global::Android.OS.Looper.MainLooper.IsCurrentThread;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => global::Android.OS.Looper.MainLooper.Post(action);
            public void StartTimer(TimeSpan interval, Func<bool> callback) => global::Android.OS.Looper.MainLooper.PostTimer(interval, callback);
            public Ticker CreateTicker() => new LoopTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Large: return 22;
                    case NamedSize.Title: return 24;
                    default: return 18;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                using (var client = new HttpClient())
                    return new MemoryStream(await (await client.GetAsync(uri, cancellationToken)).Content.ReadAsByteArrayAsync());
            }

            public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

            /// <summary>
            /// Only logs the address; on Android, Xamarin.Forms starts a view activity for it.
            /// </summary>
            public void OpenUriAction(Uri uri) => global::Android.Util.Log.Info("ActivityManager", "START android.intent.action.VIEW dat=" + uri);

            public void QuitApplication() => global::Android.OS.Looper.MainLooper.Quit();

            /// <summary>
            /// Every view measures 0 by 0 here, where the Android platform measures the native
            /// view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
        }

        // The app's private files (Forms keeps its image cache there).
        class AppStorage : IIsolatedStorageFile
        {
            static readonly string Root = Path.Combine(Path.GetTempPath(), "Agent2GO.files");
            static string Full(string path) => Path.Combine(Root, path);
            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTimeUtc(Full(path)));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        class LoopTicker : Ticker
        {
            bool enabled;
            protected override void EnableTimer()
            {
                enabled = true;
                global::Android.OS.Looper.MainLooper.PostTimer(TimeSpan.FromMilliseconds(16), () => { if (enabled) SendSignals(); return enabled; });
            }
            protected override void DisableTimer() { enabled = false; }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        public Application Application { get; private set; }

        protected void LoadApplication(Application application)
        {
            Application = application;
            Application.Current = application;
            typeof(Application).GetMethod("SendStart", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(application, null);
            // The platform shows each main page the app sets, which makes it appear.
            // The platform gives each page it gets a renderer, which lets the page show its alerts.
            application.DescendantAdded += (sender, e) =>
            {
                if (e.Element is Page page)
                    typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(page, true);
                // An image's renderer reads each stream source it is given (nothing is drawn).
                if (e.Element is Image image)
                    image.PropertyChanged += (s, a) =>
                    {
                        if (a.PropertyName == Image.SourceProperty.PropertyName && image.Source is IStreamImageSource source)
                            source.GetStreamAsync().ContinueWith(t => t.Result?.Dispose());
                    };
            };
            application.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(Application.MainPage)) Show(application.MainPage); };
            Show(application.MainPage);
        }

        static void Show(Page page)
        {
            global::Android.Util.Log.Info("Forms", "MainPage " + page?.GetType().FullName);
            page?.SendAppearing();
        }

        public override void OnBackPressed()
        {
            if (Application?.MainPage == null || !Application.MainPage.SendBackButtonPressed())
                base.OnBackPressed();
        }
    }

    public class FormsAppCompatActivity : FormsApplicationActivity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class ViewRenderer<TView, TNativeView> where TView : View where TNativeView : global::Android.Views.View
    {
        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control) { Control = control; }

        public void SetElement(TView element)
        {
            var old = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) { }
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Views.View> { }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            if (Control == null && e.NewElement != null)
                SetNativeControl(new global::Android.Webkit.WebView(Forms.Context));
        }
    }

    public class CellRenderer
    {
        protected virtual global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView, global::Android.Views.ViewGroup parent, Context context) =>
            convertView ?? new global::Android.Views.View(context);
    }

    public class ViewCellRenderer : CellRenderer { }
}

namespace Android.OS
{
    // The main thread: actions posted from any thread and due timers run one after another on the
    // thread that calls Loop (the launcher's) or RunPending (tests).
    public sealed class Looper
    {
        public static readonly Looper MainLooper = new Looper();

        readonly Queue<Action> actions = new Queue<Action>();
        readonly List<(DateTime Due, TimeSpan Interval, Func<bool> Callback)> timers = new List<(DateTime, TimeSpan, Func<bool>)>();
        Thread thread;
        bool quit;

        /// <summary>
        /// Until RunPending first runs, any thread counts as the main one, and after that only the
        /// last thread that called it; Android's main looper is tied to its thread from the start.
        /// </summary>
        public bool IsCurrentThread => thread == null || thread == Thread.CurrentThread;

        public void Post(Action action) { lock (actions) actions.Enqueue(action); }

        public void PostTimer(TimeSpan interval, Func<bool> callback) { lock (timers) timers.Add((DateTime.UtcNow + interval, interval, callback)); }

        public void Quit() => quit = true;

        // Runs what is due now; returns whether anything ran.
        public bool RunPending()
        {
            thread = Thread.CurrentThread;
            var ran = false;
            while (true)
            {
                Action action;
                lock (actions)
                {
                    if (actions.Count == 0) break;
                    action = actions.Dequeue();
                }
                action();
                ran = true;
            }
            List<(DateTime Due, TimeSpan Interval, Func<bool> Callback)> due;
            lock (timers)
            {
                due = timers.Where(t => t.Due <= DateTime.UtcNow).ToList();
                timers.RemoveAll(t => due.Contains(t));
            }
            foreach (var timer in due)
            {
                ran = true;
                if (timer.Callback())
                    PostTimer(timer.Interval, timer.Callback);
            }
            return ran;
        }

        public void Loop()
        {
            quit = false;
            while (!quit)
                if (!RunPending())
                    Thread.Sleep(10);
        }
    }
}
