using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

[assembly: ExportRenderer(typeof(DLToolkit.Forms.Controls.FlowListViewInternalCell), typeof(DLToolkitControlsSamples.Droid.FlowListViewInternalCellRenderer))]
namespace DLToolkitControlsSamples.Droid
{
    public class FlowListViewInternalCellRenderer : ViewCellRenderer
    {
        protected override Android.Views.View GetCellCore(Xamarin.Forms.Cell item, Android.Views.View convertView, Android.Views.ViewGroup parent, Android.Content.Context context)
        {
            var view = base.GetCellCore(item, convertView, parent, context);

            var listView = parent as Android.Widget.ListView;

            // Fix for xamarin forms bug may not be needed in future versions. Issue with tap colour not going away on listview items
            if (listView != null)
            {
                listView.SetSelector(Android.Resource.Color.Transparent);
                listView.CacheColorHint = Android.Graphics.Color.Transparent;
            }

            return view;
        }
    }
}
