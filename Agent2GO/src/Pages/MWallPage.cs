/*
 * Hosts a web view on the given wall URL, with a spinner shown while each navigation is in
 * progress. Toolbar buttons open the comment page and the point search page. Refresh rebuilds the
 * address from the stored URL, a random token and the selection in Properties under "sType" and
 * "sMid", then assigns it as the view's source.
 */
using System;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Agent2GO.Helpers;
using Agent2GO.Templates;

namespace Agent2GO.Pages
{
    public class MWallPage : Agent2GOPage
    {

        ToolbarItem tbfilter;
        string urlPath = "";
        WebView browser;


        public MWallPage(string url)
        {
            Agent2GOApp app = Application.Current as Agent2GOApp;

            Title = "Agent2GO";
            Icon = null;

            urlPath = url;

            browser = new WebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Source = url
            };

            var indicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Color = Color.Black,
                IsVisible = false
            };

            Content = new StackLayout
            {
                Children = {
					indicator,
					browser,
				}
            };

            ToolbarItems.Add(new ToolbarItem("btnshare", "ico_share.png", () =>
            {
                app.MasterPage.OpenDetailPage(new AddWallCommentPage());
            }));

            tbfilter = new ToolbarItem("btnfilter", "ico_filter.png", () =>
            {
                app.MasterPage.OpenDetailPage(new PointSearchPage(null,true));
            });

            ToolbarItems.Add(tbfilter);

            app.ActivePage = this;

            // Navigating shows and starts the indicator and Navigated hides and stops it, so it is
            // visible only between the two events.
            browser.Navigated += (s, e) =>
            {
                indicator.IsVisible = false;
                indicator.IsRunning = false;
            };

            browser.Navigating += (s, e) =>
            {
                indicator.IsVisible = true;
                indicator.IsRunning = true;
            };

        }

        public void Refresh()
        {
            // The icon is ico_filter.png when a selection is stored and ico_filterav.png when none
            // is.
            tbfilter.Icon = (Application.Current as Agent2GOApp).Properties.ContainsKey("sType") ? "ico_filter.png" : "ico_filterav.png";

            string filterQuery = "";

            if ((Application.Current as Agent2GOApp).Properties.ContainsKey("sType"))
            {
                // sType must be a boxed int here because the cast throws on other types. A value
                // of 0 gives "&smid=", anything else "&spoid=": for example, sMid 12 with sType 1
                // yields "&spoid=12".
                if ((int)(Application.Current as Agent2GOApp).Properties["sType"] == 0)
                {
                    filterQuery = "&smid=" + Convert.ToInt32((Application.Current as Agent2GOApp).Properties["sMid"]).ToString();
                }
                else
                {
                    filterQuery = "&spoid=" + Convert.ToInt32((Application.Current as Agent2GOApp).Properties["sMid"]).ToString();
                }
            }

            // Parameters are appended with "&", so urlPath must already carry a query string; the
            // four-character random value makes each call produce a different address.
            browser.Source = urlPath + "&wgf=" + TextGenerator.RandomString(4) + filterQuery;
        }
    }
}
