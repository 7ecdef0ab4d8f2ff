/*
 * Registers this renderer for every Xamarin.Forms WebView in the app, so each native Android
 * WebView gets the same JavaScript, zoom and file-URL settings when its element is attached.
 */
using Agent2GO.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(WebView), typeof(Agent2GOWebViewRenderer))]
namespace Agent2GO.Droid.Renderers
{
    public class Agent2GOWebViewRenderer : WebViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            // The base call creates the native Control, so the settings are applied only once it
            // exists.
            if (Control != null)
            {
                Control.Settings.AllowFileAccessFromFileURLs = true;
                Control.Settings.JavaScriptEnabled = true;
                Control.Settings.AllowUniversalAccessFromFileURLs = false;
                Control.Settings.BuiltInZoomControls = true;
                Control.Settings.DisplayZoomControls = true;
                Control.Settings.DefaultZoom = Android.Webkit.WebSettings.ZoomDensity.Far;
            }
        }
    }
}
