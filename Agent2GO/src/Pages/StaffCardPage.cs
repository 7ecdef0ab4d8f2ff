/*
 * Builds a details page for one map pin: a blue header with the pin's avatar, title and distance,
 * a two-button tab bar, and a body that switches between a web view and a scrollable list of duty
 * cards. The tab buttons' current Style object doubles as the tab state, and each click handler
 * compares styles to decide whether to switch. The info tab loads a server page whose URL carries
 * the stored server address, the escaped stored user name and password, and the pin id. The duties
 * tab calls RefreshDuties, which fetches cards on a background task, sorts them by Status and
 * builds CardViews back on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Agent2GO.Helpers;
using Agent2GO.Templates;
using Agent2GO.Data;
using Acr.UserDialogs;
using ImageCircle.Forms.Plugin.Abstractions;
using Color = Xamarin.Forms.Color;

namespace Agent2GO.Pages
{
    public class StaffCardPage : Agent2GOPage
    {
        private Agent2GOApp app;
        string translatedNumber = "";
		private WebView browser;
        private ScrollView lstduties;
        /// <summary>
        /// The pin whose details are shown; RefreshDuties and the navigation toolbar item read its
        /// Id, Data and Title after the constructor returns.
        /// </summary>
        private MapPin md;

        public StaffCardPage(MapPin pMd)
        {
            app = Application.Current as Agent2GOApp;
            Title = app.language.MSG_PERSCARD;
            Icon = null;
            md = pMd;

            // Inactive-tab style; it differs from buttonStyle2 only in its pale text colour. The
            // click handlers compare against these two instances by reference, so a button must
            // only ever hold one of them.
            Style buttonStyle = new Style(typeof(Button))
            {
                Setters = {

                    new Setter {
                        Property = Button.BackgroundColorProperty,
                        Value = Helpers.Color.Blue.ToFormsColor()
                    },
                    new Setter 
                    {
                        Property = Button.BorderWidthProperty,
                        Value = 0
                    },
                    new Setter {
                        Property = Button.TextColorProperty,
                        Value = Color.FromHex("#C9E6FB")
                    }
                }
            };
            // Active-tab style, with white text.
            Style buttonStyle2 = new Style(typeof(Button))
            {
                Setters = {

                    new Setter {
                        Property = Button.BackgroundColorProperty,
                        Value = Helpers.Color.Blue.ToFormsColor()
                    },
                    new Setter 
                    {
                        Property = Button.BorderWidthProperty,
                        Value = 0
                    },
                    new Setter {
                        Property = Button.TextColorProperty,
                        Value = Color.White
                    }
                }
            };

            // The info button starts with the active style and the duties button with the inactive
            // one, matching the browser being visible and lstduties hidden at start.
            var btninfo = new Button{ Style = buttonStyle2,Text = app.language.BTN_INFO, FontSize = 11, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand,FontAttributes = FontAttributes.Bold};
            var btndutys = new Button{ Style = buttonStyle,Text = app.language.BTN_DUTYS, FontSize = 11, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand,FontAttributes = FontAttributes.Bold};

            // One 40-unit row split into two equal star columns, so each tab button takes half the
            // width.
            Grid tabGrid = new Grid
            {
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Helpers.Color.Blue.ToFormsColor(),
                RowDefinitions = { new RowDefinition { Height = 40 } },
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }
            };
            tabGrid.Children.Add(btninfo,0,0);
            tabGrid.Children.Add(btndutys,1,0);

            // The handlers are attached before browser and lstduties are assigned below; this
            // works because they only run on a click, after the constructor has finished.
            btninfo.Clicked+= (object s, EventArgs e) => {

                // Only acts when the info tab is inactive, so tapping the already-active tab does
                // not reload the page.
                if (btninfo.Style ==buttonStyle)
                {
                    browser.IsVisible = true;
                    lstduties.IsVisible = false;
                    // The rndc parameter gets a fresh random 4-character value on every switch, so
                    // each load requests a different URL.
                    browser.Source = new UrlWebViewSource{ Url = "http://" + app.Properties["serverUrl"].ToString() + "/agent/togomerchinfo.aspx?unm=" + Uri.EscapeDataString(app.Properties["uName"].ToString()) + "&psw=" + Uri.EscapeDataString(app.Properties["uPass"].ToString()) + "&mrc=" + pMd.Id.ToString() + "&typ=1&rndc=" + TextGenerator.RandomString(4)};
                    btninfo.Style = buttonStyle2;
                    btndutys.Style = buttonStyle;
                }
            };
            btndutys.Clicked += (object s, EventArgs e) =>
            {

                // Same guard as the info tab; each switch to the duties tab triggers a fresh
                // RefreshDuties call.
                if (btndutys.Style == buttonStyle)
                {
                    browser.IsVisible = false;
                    lstduties.IsVisible = true;
                    btninfo.Style = buttonStyle;
                    btndutys.Style = buttonStyle2;
                    RefreshDuties(0);
                }
            };

            // The info page is requested immediately at construction, with the same URL shape as
            // the tab handler.
            browser = new WebView{HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Source = new UrlWebViewSource{ Url = "http://" + app.Properties["serverUrl"].ToString() + "/agent/togomerchinfo.aspx?unm=" + Uri.EscapeDataString(app.Properties["uName"].ToString()) + "&psw=" + Uri.EscapeDataString(app.Properties["uPass"].ToString()) + "&mrc=" + pMd.Id.ToString() + "&typ=1&rndc=" + TextGenerator.RandomString(4)}};
            lstduties = new ScrollView{ HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, IsVisible = false };

            // The last grid holds browser and lstduties in the same cell, so they overlap and only
            // their IsVisible flags decide which one shows.
            Content = new StackLayout
            {
                Spacing = 0,
                BackgroundColor = Color.White,
                Children = {
                    new Grid
					{
						ColumnSpacing = 4,
                        BackgroundColor = Helpers.Color.Blue.ToFormsColor(),
                        HeightRequest = 230,
						Children = {
                            new StackLayout{
                                Orientation = StackOrientation.Vertical,
                                BackgroundColor = Helpers.Color.Blue.ToFormsColor(),
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.Center,
                                Children = {
                                    new CircleImage{
                                        // new Uri throws if Avatar is null or not an absolute URI,
                                        // which would fail page construction.
                                        Source = ImageSource.FromUri(new Uri(pMd.Avatar)),
                                        WidthRequest = 92,HeightRequest = 92,
                                        HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center,
                                        BorderColor = Color.White, FillColor = Color.Transparent,
                                        BorderThickness = 1
                                    },
                                    new Label{
                                        Text = pMd.Title, FontSize = 14, FontAttributes = FontAttributes.Bold,
                                        TextColor = Color.White,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.End
                                    },
                                    new Label{
                                        Text = pMd.DistanceStr, FontSize = 12,
                                        TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center,
                                        HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.End
                                    }
                                }
                            }
                        }
                    },
                    tabGrid,
                    new Grid
                    {
                        BackgroundColor = Color.White,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children = { browser, lstduties }                        
                    }
                }
            };

            // The navigation button is only added when the pin has Data with a nonzero latitude; a
            // pin at latitude 0 or without Data gets no toolbar item.
            if(md.Data != null && md.Data.Lat != 0)
            ToolbarItems.Add(new ToolbarItem("btnnav", "ico_pin.png", delegate
			{
                Agent2GOApp.ServiceManager.OpenNavigationApp(md.Data.Lat, md.Data.Lng, md.Title);
			}, ToolbarItemOrder.Primary,0));

        }

        /// <summary>
        /// Shows a loading overlay, then does all service work on a background task and marshals
        /// every UI change back with BeginInvokeOnMainThread. The orderType argument does not reach
        /// the service call, which always passes 1.
        /// </summary>
        public void RefreshDuties(int orderType)
        {
            UserDialogs.Instance.ShowLoading(app.language.MSG_LOADING, MaskType.Clear);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // If the service is unavailable, no fetch is made and an error is shown on the
                    // main thread.
                    if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                    {
                        // The cast requires app.Properties["cId"] to hold a boxed int; a missing
                        // key or another type throws and lands in the outer catch.
                        var dlist = Agent2GOApp.ServiceManager.GetPSDuties((int)app.Properties["cId"], md.Id, 1);
                        
                        // With an empty result the previous duty list stays on screen and only an
                        // info message is shown.
                        if (dlist.Count > 0)
                        {
                            // OrderBy is a stable ascending sort, so cards with equal Status keep
                            // the service's order.
                            List<Card> slist = dlist.OrderBy(o => o.Status).ToList();
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                try
                                {
                                    // The inner stack carries the spacing and padding, and is
                                    // wrapped in another StackLayout at the next assignment.
                                    StackLayout vsl = new StackLayout { Spacing = 15, Padding = new Thickness(10), VerticalOptions = LayoutOptions.StartAndExpand };
                                    foreach (Card card in slist)
                                    {
                                        vsl.Children.Add(new CardView(card,false));
                                    }
                                    lstduties.Content = null;
                                    lstduties.Content = new StackLayout { Children = { vsl } };
                                }
                                catch (Exception ex)
                                {
                                    // Errors while building CardViews are reported here, and
                                    // lstduties keeps its old content because the replacement
                                    // happens only after the loop.
                                    ShowError(ex.Message);
                                }
                            });
                        }
                        else
                        {
                            ShowInfo("Görev tanımı yok!");
                        }
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ShowError(app.language.MSG_SERVERNOTEXISTS);
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Covers failures of the availability check, the fetch, the int cast or the
                    // sort.
                    ShowError(ex.Message);
                }
                // Runs after the try/catch whatever the outcome (cards shown, empty list, service
                // down or exception), so the loading overlay is always dismissed.
                Device.BeginInvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.HideLoading();
                });
            });
        }


    }
}
