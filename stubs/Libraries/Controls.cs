// Stand-ins for ModernHttpClient, ImageCircle and DLToolkit FlowListView (not served by any registry
// here): the members the app calls, nothing drawn.
using System;
using System.Collections;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
    }
}

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
        public Color BorderColor { get; set; }
        public int BorderThickness { get; set; }
        public Color FillColor { get; set; }
    }
}

namespace DLToolkit.Forms.Controls
{
    public class FlowViewCell : ContentView
    {
    }

    // The cell that holds one row of flow columns.
    public class FlowListViewInternalCell : ViewCell
    {
    }

    public class FlowListView : ListView
    {
        IList flowItemsSource;

        public static void Init() { }

        public int FlowColumnCount { get; set; } = 1;
        public DataTemplate FlowColumnTemplate { get; set; }
        public event EventHandler<ItemTappedEventArgs> FlowItemTapped;

        // Items are laid out in rows of FlowColumnCount columns.
        public IList FlowItemsSource
        {
            get { return flowItemsSource; }
            set
            {
                flowItemsSource = value;
                var items = (value ?? new object[0]).Cast<object>().ToList();
                ItemsSource = Enumerable.Range(0, (items.Count + FlowColumnCount - 1) / FlowColumnCount)
                    .Select(row => items.Skip(row * FlowColumnCount).Take(FlowColumnCount).ToList()).ToList();
            }
        }

        public void FlowPerformTap(object item)
        {
            FlowItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item));
        }
    }
}
