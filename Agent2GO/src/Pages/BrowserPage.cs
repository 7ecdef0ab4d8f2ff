/*
 * Shows a web address in a full-size WebView under a title, with a busy indicator above it. The
 * indicator appears when a navigation starts and hides when it finishes, for the first load and
 * for every later link.
 */
using Xamarin.Forms;
using ImageCircle.Forms.Plugin.Abstractions;
using Agent2GO.Templates;

namespace Agent2GO.Pages
{
    public class BrowserPage : Agent2GOPage
    {
        public BrowserPage(string url, string title = "")
        {
            // An empty title falls back to the app name, and so does a call that passes no title.
            if (title == "")
                Title = "Agent2GO";
            else
                Title = title;

            Icon = null;

            WebView webView = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Source = url
        };

			ActivityIndicator indicator = new ActivityIndicator {
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Color = Color.Black,
				IsVisible = false
			};

			Content = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { indicator, webView }
            };

            // Each navigation raises Navigating first and Navigated once it ends, so the indicator
            // stays visible only while a page is loading.
            webView.Navigated += (object s, WebNavigatedEventArgs e) =>
            {
                indicator.IsVisible = false;
                indicator.IsRunning = false;
            };
            webView.Navigating += (object s, WebNavigatingEventArgs e) =>
            {
                indicator.IsVisible = true;
                indicator.IsRunning = true;
            };

        }
    }
}
