/*
 * Shows a web page filling the screen under a title, with a black activity indicator above it that
 * appears while a navigation is in progress and hides when it finishes.
 */
using Agent2GO.Templates;
using Agent2GO.Helpers;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace Agent2GO.Pages
{
	public class BrowserRPPage : Agent2GOPage
	{
		public BrowserRPPage ( string url, string title="") : base()
		{
			// Only an empty string falls back to the app name; a null title fails this test and
			// sets Title to null.
			if ( title == "" )
			{
				Title = "Agent2GO";
			}
			else
			{
				Title = title;
			}
			Icon = null;

			var web = new Agent2GOWebView { 
				HorizontalOptions = LayoutOptions.FillAndExpand, 
				VerticalOptions = LayoutOptions.FillAndExpand, 
				Source = url
			};
			var indicator = new ActivityIndicator {
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Color = Color.Black,
				IsVisible=false
			};
			var stack = new StackLayout {
				Children = {
					indicator,
					web
				}
			};
			Content = stack;
	
			web.Navigated += (object sender, WebNavigatedEventArgs e)=>{
				indicator.IsVisible = false;
				indicator.IsRunning=false;
			};
			// Navigating fires before Navigated, so each page load shows the indicator first and
			// the handler above hides it again.
			web.Navigating += (object sender, WebNavigatingEventArgs e)=>{
				indicator.IsVisible=true;
				indicator.IsRunning=true;
			};
		}
	}
}
