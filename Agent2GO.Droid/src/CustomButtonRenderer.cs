/*
 * Registers CustomButtonRenderer as the Android renderer for every Agent2GOButton; it adds nothing
 * to the stock ButtonRenderer, so those buttons draw like ordinary Forms buttons.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Agent2GO.Templates;

[assembly: ExportRenderer(typeof(Agent2GOButton), typeof(Agent2GO.Droid.CustomButtonRenderer))]
namespace Agent2GO.Droid
{
    public class CustomButtonRenderer : ButtonRenderer
    {
        public CustomButtonRenderer() : base() { }
    }
}
