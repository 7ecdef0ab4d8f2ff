/*
 * Shows a map centered on the device position, loads markers for people and points within a chosen
 * radius, and opens one of two info panels when a marker is selected. The constructor builds the
 * button styles, the radius and date frames, both panels and the toolbar, then waits for a
 * position fix before calling SetPoints. SetPoints fetches markers on a background task and
 * rebuilds the shared _pins, _circles and _routes collections on the main thread. AddUserCoords
 * reuses the same collections to draw one user's steps for a day. Map_PinSelected routes a
 * selection to ShowUserPinInfoPanel or ShowPoiPinInfoPanel; each stores selectedMapPin and adds
 * one driving route whose calculation callbacks fill the distance labels. The shared state that
 * ties these together is selectedMapPin, app.ActiveMapPinUserId (-1 when no user pin is active),
 * distance and _iscalcdistanceoff.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

using Acr.UserDialogs;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agent2GO.Helpers;
using Agent2GO.Data;
using System.Threading.Tasks;
using TK.CustomMap;
using ImageCircle.Forms.Plugin.Abstractions;
using System.Collections.ObjectModel;
using TK.CustomMap.Overlays;
using Agent2GO.Templates;

namespace Agent2GO.Pages
{
	/// <summary>
	/// Map page holding the two info panels. Several handlers reach this page through
	/// app.ActivePage, which the constructor sets to this instance.
	/// </summary>
	public class MapPage : Agent2GOPage
	{
		/// <summary>
		/// Application object supplying the current position (Latitude/Longitude, 0 until a fix
		/// exists), the Properties dictionary, language strings, applied filters and page
		/// navigation.
		/// </summary>
		Agent2GOApp app;

		/// <summary>
		/// Panel for point markers. ShowPoiPinInfoPanel shows it; its close button and
		/// Map_PinSelected hide it.
		/// </summary>
		Frame stackinfo;
        /// <summary>
        /// tbFind's icon reflects whether any filter is applied. tbShowHide toggles frmbtn.
        /// SetPoints re-evaluates both icons.
        /// </summary>
        ToolbarItem tbFind,tbShowHide;

        /// <summary>
        /// The map control. It receives _pins, _circles and _routes as its collections and raises
        /// the pin selection and route calculation events handled below.
        /// </summary>
        TKCustomMap map;
        /// <summary>
        /// Marker the panels and their buttons act on. It is set by pin selection, by both
        /// Show...PinInfoPanel methods and by the SDE action sheet. It stays null until the first
        /// of these runs.
        /// </summary>
        public MapPin selectedMapPin = null;
        CircleImage imgAvatar;
        /// <summary>
        /// Point panel labels: title, group text, distance/travel text filled by the route
        /// callbacks, and a large right-aligned label that ShowPoiPinInfoPanel clears.
        /// </summary>
        Label lbluserheader, lbluserheaderinfo,lbluserheaderinfokm ,lbluserheadervsinfo;

        /// <summary>
        /// Panel for user markers, laid out like stackinfo but with a two-row button grid.
        /// </summary>
        Frame stackinfoper;
        CircleImage imgAvatarper;
        Label lbluserheaderper, lbluserheaderinfoper,lbluserheaderinfokmper, lbluserheadervsinfoper;
        /// <summary>
        /// Buttons of both panels. Most handlers read selectedMapPin at click time rather than the
        /// pin that was current when the panel opened.
        /// </summary>
        Agent2GOButton  btnspvgo, btnmerchinfo, btninforeports, btnpastper, btnrouteper, btnreportsper, btngoper, btncloseper, btncallper, btnmsgper, btndutyper;

        /// <summary>
        /// AddUserCoords sets this to true so that route callbacks for track segments do not
        /// overwrite the panel distance labels. Both Show...PinInfoPanel methods clear it again.
        /// </summary>
        bool _iscalcdistanceoff = false;
        /// <summary>
        /// The same instance is assigned to map.CustomPins in SetPoints and passed to the filter
        /// and search pages. Clearing and refilling it therefore changes what those consumers see.
        /// </summary>
        ObservableCollection<TKCustomMapPin> _pins = new ObservableCollection<TKCustomMapPin>();
        /// <summary>
        /// Routes drawn on the map. A panel puts one driving route here; AddUserCoords puts one
        /// walking route per pair of consecutive steps.
        /// </summary>
        ObservableCollection<TKRoute> _routes = new ObservableCollection<TKRoute>();
        ObservableCollection<TKCircle> _circles = new ObservableCollection<TKCircle>();
        /// <summary>
        /// Step positions collected by AddUserCoords. Every loader clears it first.
        /// </summary>
        List<Position> _lines = new List<Position>();

        /// <summary>
        /// Point reports fetched in the background by ShowPoiPinInfoPanel. Null until that fetch
        /// completes.
        /// </summary>
        string[] reports = null;
        /// <summary>
        /// Phone number for the call button, filled by a background lookup in ShowUserPinInfoPanel.
        /// Until that lookup finishes it is null, and the call button uses whatever value is
        /// present when tapped.
        /// </summary>
        string translatedNumber = "";
        /// <summary>
        /// Search radius in kilometres. It is used as the GetMapMarkers radius, as the circle
        /// radius (×1000 gives metres) and for the map span (×0.95). Example: 3 gives a 3000 m
        /// circle and a 2.85 km span.
        /// </summary>
        int distance = 3;
        /// <summary>
        /// Whether the radius frame is shown. It is flipped by the toolbar toggle and also chooses
        /// that toolbar item's icon.
        /// </summary>
        bool isShowHide = true;

        /// <summary>
        /// Users responsible for the selected point, loaded by ShowPoiPinInfoPanel. Its count
        /// decides whether btnspvgo is enabled and what the action sheet lists.
        /// </summary>
        List<User> merchsresponsible = new List<User>();

        /// <summary>
        /// frmbtn holds the slider and the apply button. frmdatepicker holds the date picker. Both
        /// get the same bottom-left bounds, and the past button swaps their visibility while a
        /// track is shown.
        /// </summary>
        Frame frmbtn, frmdatepicker;

        /// <summary>
        /// Builds every view and handler up front; only the marker load waits for a position.
        /// Assumes app.Properties contains prm_KM, and the handlers read cId, uId, serverUrl, uName
        /// and uPass from it.
        /// </summary>
        public MapPage (Agent2GOApp pApp)
		{
			app = pApp;
            Title = "Agent2GO";
            Icon = null;

            // Eight button styles follow. All share white text and a corner radius of 6 and differ
            // only in background colour.
            var _btnyesstyle = new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter
                    {
                        Property = Button.BackgroundColorProperty,
                        Value = Helpers.Color.Blue.ToFormsColor()
                    },
                    new Setter
                    {
                        Property = Button.TextColorProperty,
                        Value = Xamarin.Forms.Color.White
                    },
                    new Setter
                    {
                        Property = Button.BorderRadiusProperty,
                        Value = 6
                    }
                }
            };

            var _btndutystyle = new Style(typeof(Button))
            {
                Setters =
                    {
                        new Setter
                        {
                            Property = Button.BackgroundColorProperty,
                            Value = Helpers.Color.Green.ToFormsColor()
                        },
                        new Setter
                        {
                            Property = Button.TextColorProperty,
                            Value = Xamarin.Forms.Color.White
                        },
                        new Setter
                        {
                            Property = Button.BorderRadiusProperty,
                            Value = 6
                        }
                    }
            };


            var _btnallstyle = new Style(typeof(Button))
            {
                Setters =
                    {
                        new Setter
                        {
                            Property = Button.BackgroundColorProperty,
                            Value = Xamarin.Forms.Color.Red
                        },
                        new Setter
                        {
                            Property = Button.TextColorProperty,
                            Value = Xamarin.Forms.Color.White
                        },
                        new Setter
                        {
                            Property = Button.BorderRadiusProperty,
                            Value = 6
                        }
                    }
            };

            var _btncloseallstyle = new Style(typeof(Button))
            {
                Setters =
                    {
                        new Setter
                        {
                            Property = Button.BackgroundColorProperty,
                            Value = Xamarin.Forms.Color.Black
                        },
                        new Setter
                        {
                            Property = Button.TextColorProperty,
                            Value = Xamarin.Forms.Color.White
                        },
                        new Setter
                        {
                            Property = Button.BorderRadiusProperty,
                            Value = 6
                        }
                    }
            };

            var _btnspvstyle = new Style(typeof(Button))
            {
                Setters =
                    {
                        new Setter
                        {
                            Property = Button.BackgroundColorProperty,
                            Value = Xamarin.Forms.Color.Orange
                        },
                        new Setter
                        {
                            Property = Button.TextColorProperty,
                            Value = Xamarin.Forms.Color.White
                        },
                        new Setter
                        {
                            Property = Button.BorderRadiusProperty,
                            Value = 6
                        }
                    }
            };

            var _btnmerchinfostyle = new Style(typeof(Button))
            {
                Setters =
                    {
                        new Setter
                        {
                            Property = Button.BackgroundColorProperty,
                            Value = Xamarin.Forms.Color.Silver
                        },
                        new Setter
                        {
                            Property = Button.TextColorProperty,
                            Value = Xamarin.Forms.Color.White
                        },
                        new Setter
                        {
                            Property = Button.BorderRadiusProperty,
                            Value = 6
                        }
                    }
            };

            var _btnroutestyle = new Style(typeof(Button))
            {
                Setters =
                    {
                        new Setter
                        {
                            Property = Button.BackgroundColorProperty,
                            Value = Xamarin.Forms.Color.Aqua
                        },
                        new Setter
                        {
                            Property = Button.TextColorProperty,
                            Value = Xamarin.Forms.Color.White
                        },
                        new Setter
                        {
                            Property = Button.BorderRadiusProperty,
                            Value = 6
                        }
                    }
            };

            var _btnrprtstyle = new Style(typeof(Button))
            {
                Setters =
                    {
                        new Setter
                        {
                            Property = Button.BackgroundColorProperty,
                            Value = Xamarin.Forms.Color.Purple
                        },
                        new Setter
                        {
                            Property = Button.TextColorProperty,
                            Value = Xamarin.Forms.Color.White
                        },
                        new Setter
                        {
                            Property = Button.BorderRadiusProperty,
                            Value = 6
                        }
                    }
            };

            // The initial region uses the field default distance of 3 because prm_KM is read into
            // distance only further down. The first span is therefore 2.85 km until SetPoints sets
            // MapRegion again.
            map = new TKCustomMap(MapSpan.FromCenterAndRadius(
                    new Position(app.Latitude,
                        app.Longitude),
                    Distance.FromKilometers(distance*0.95)
                    ))
            {
                IsShowingUser = true,
                HeightRequest = 100,
                WidthRequest = 960,
                IsRegionChangeAnimated = true
            };
            // Selection opens a panel; the two route events fill the distance text for the route
            // that panel adds.
            map.PinSelected += Map_PinSelected;
            map.RouteCalculationFailed += Map_RouteCalculationFailed;
            map.RouteCalculationFinished += Map_RouteCalculationFinished;

            // Slider from 0 to 100 km, starting at the saved prm_KM value converted with
            // Convert.ToInt32.
            Slider slider = new Slider { Value = Convert.ToInt32(app.Properties["prm_KM"]), Minimum = 0, Maximum = 100, HorizontalOptions = LayoutOptions.FillAndExpand };

            
            // Button labelled with the slider's kilometre value. Tapping it applies the slider to
            // distance and reloads the markers.
            var btnDistance = new Agent2GOButton { Style= _btnyesstyle, FontAttributes = FontAttributes.Bold, Text = app.Properties["prm_KM"].ToString()+" KM", HorizontalOptions = LayoutOptions.End };
            // Device.OnPlatform's first action is the iOS one, so the fixed width of 60 applies
            // only there.
            Device.OnPlatform(() =>
            {
                btnDistance.WidthRequest = 60;
            });
            
            btnDistance.Clicked += (s, e) =>
            {
                // The slider value is truncated to an int. Zero is raised to 1 so the query radius
                // and the circle are never zero. Example: 0.7 → 0 → 1 km.
                distance = (int)slider.Value;
                if (distance == 0)
                    distance = 1;

                // A latitude of exactly 0 is treated as "no position yet". The handler waits once
                // for 5 seconds, then either loads the markers or shows an error; it does not
                // retry again.
                if (app.Latitude == 0)
                {
                    UserDialogs.Instance.ShowLoading("Konum Aranıyor.", MaskType.Black);
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Task.Delay(5000);
                        if (app.Latitude != 0)
                        {
                            UserDialogs.Instance.HideLoading();
                            SetPoints();
                        }
                        else
                        {
                            UserDialogs.Instance.HideLoading();
                            ShowError("Konum Bulunamadı.");
                        }
                    });
                }
                else
                {
                    SetPoints();
                }
            };
            // Dragging only updates the button text. distance changes only when the button is
            // tapped.
            slider.ValueChanged += (s, e) =>
            {
                btnDistance.Text = ((int)e.NewValue).ToString()+" KM";

            };

            slider.Value = Convert.ToInt32(app.Properties["prm_KM"]);
            // Aligns distance with the saved setting so that the first SetPoints call queries the
            // saved radius rather than the default of 3.
            distance = Convert.ToInt32(app.Properties["prm_KM"]);
            

            // Bottom-left frame holding the slider and the apply button. The toolbar toggle and
            // the past button change its visibility.
            frmbtn = new Frame
            {
                HasShadow = true,
                Padding = new Thickness(0, 8,0,8),
                OutlineColor = Helpers.Color.LightGray.ToFormsColor(),
                Margin = new Thickness(5, 5, 5, 15),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Xamarin.Forms.Color.White,
                Content = new StackLayout()
                {
                    Spacing = 0,
                    Padding = new Thickness(5, 0, 10, 0),
                    BackgroundColor = Xamarin.Forms.Color.White,
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children = {
                              slider,
                              btnDistance                               
                    }
                }
            };


            // Choosing a date reloads the selected user's steps for that day. AddUserCoords
            // returns at once if no user pin is active.
            DatePicker datepicker = new DatePicker() { HorizontalOptions = LayoutOptions.Fill, TextColor = Xamarin.Forms.Color.Black };
            datepicker.DateSelected += (s, e) => {
                this.AddUserCoords(datepicker.Date);
            };

            var lblsel = new Label() {                 
                Text = "Tarih Seçiniz: ",
                TextColor = Xamarin.Forms.Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,                                
                VerticalTextAlignment = TextAlignment.Center
            };

            // Starts hidden. The past button shows it and the user panel's close button hides it
            // again.
            frmdatepicker  = new Frame
            {
                HasShadow = true,
                IsVisible = false,
                Padding = new Thickness(0, 8, 0, 8),
                OutlineColor = Helpers.Color.LightGray.ToFormsColor(),
                Margin = new Thickness(5, 5, 5, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Xamarin.Forms.Color.White,
                Content = new StackLayout()
                {
                    Spacing = 0,
                    Padding = new Thickness(10, 0, 10, 0),
                    BackgroundColor = Xamarin.Forms.Color.White,
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children = { 
                              lblsel,
                              datepicker
                    }
                }
            };

            // Point panel avatar. It shows the bundled placeholder until ShowPoiPinInfoPanel sets
            // a URI source.
            imgAvatar = new CircleImage
            {
                WidthRequest = 72,
                HeightRequest = 72,

                BorderColor = Helpers.Color.DarkGray.ToFormsColor(),
                FillColor = Xamarin.Forms.Color.Transparent,
                BorderThickness = 1,
                Source = ImageSource.FromFile("uperson.png")
            };

            lbluserheader = new Label
            {
                Text = "",
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                TextColor = Xamarin.Forms.Color.Black,
            };

            lbluserheaderinfo = new Label
            {
                Text = "",
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                TextColor = Helpers.Color.DarkGray.ToFormsColor()
            };

            lbluserheaderinfokm = new Label
            {
                Text = "",
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                TextColor = Helpers.Color.DarkGray.ToFormsColor()
            };

            // Large right-aligned label in the point panel. ShowPoiPinInfoPanel always sets it to
            // an empty string.
            lbluserheadervsinfo = new Label
            {
                Text = "",
                FontSize = 24,
                FontAttributes = FontAttributes.Bold,
                TextColor = Xamarin.Forms.Color.Black,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // ShowPoiPinInfoPanel sets this button's text and disables it. The route callbacks
            // enable it again once the distance result or error arrives.
            btnmerchinfo = new Agent2GOButton
            {
                Style = _btnyesstyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = ""
            };
            
            // The button is disabled around the navigation call. This assumes selectedMapPin is
            // set.
            btnmerchinfo.Clicked += (s, e) =>
            {
                btnmerchinfo.IsEnabled = false;
                // User pins open the staff card page; every other pin type opens the point card
                // page.
                if (selectedMapPin.Type == MarkerType.User)
                {
                    app.MasterPage.OpenDetailPage(new StaffCardPage(selectedMapPin));
                }
                else
                {
                    app.MasterPage.OpenDetailPage(new PoiCardPage(app, selectedMapPin));
                }
                btnmerchinfo.IsEnabled = true;
            };
            
            // Lists the users responsible for the selected point. ShowPoiPinInfoPanel enables it
            // only when that list is non-empty.
            btnspvgo = new Agent2GOButton
            {
                Style = _btnspvstyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = "SDE"
            };
            btnspvgo.Clicked += (sender, e) =>
            {
                // Returns without any message when there is no selection or the pin carries no
                // marker data.
                if (selectedMapPin == null)
                    return;
                if (selectedMapPin.Data == null)
                    return;
                
                // An SFID of -1 and an empty responsible list both end in the same error message.
                if (selectedMapPin.Data.SFID!=-1)
                {
                    if (merchsresponsible.Count > 0)
                    {
                        // Builds one action sheet entry per responsible user, labelled with that
                        // user's FistName.
                        var actions = new ActionSheetConfig();
                        actions.SetTitle("İlgili SDE seçin.");
                        foreach (var mr in merchsresponsible)
                        {
                            actions.Add(mr.FistName, () =>
                            {
                                // The action runs later, after the sheet is dismissed, so the
                                // handler checks that this page is still the active page before
                                // using it.
                                if (app.ActivePage is MapPage)
                                {
                                    MapPin pin = new MapPin();
                                    var found = false;
                                    // Looks for already loaded pins whose Title equals the user's
                                    // FistName. Every match opens the user panel, so with
                                    // duplicate titles the last match ends up selected.
                                    foreach(var p in _pins)
                                    {
                                        if (p.Title == mr.FistName)
                                        {
                                            pin = p as MapPin;
                                            found = true;
                                            selectedMapPin = pin;
                                            (app.ActivePage as MapPage).ShowUserPinInfoPanel(pin);
                                        }
                                    }
                                    // The user is not on the map (for example, outside the radius
                                    // or filtered out). A pin is therefore built from the service,
                                    // starting at position (0,0) with no data.
                                    if (!found)
                                    {
                                        pin.Id = mr.Id;
                                        pin.Title = mr.FistName;
                                        pin.Type = MarkerType.User;
                                        pin.Position = new Position(0, 0);
                                        pin.Data = null;
                                        // Position and data are taken only when the service
                                        // returns exactly one marker. Otherwise the pin stays at
                                        // (0,0) with null Data, and the user panel shows its
                                        // no-location text.
                                        var markersdata = Agent2GOApp.ServiceManager.GetMarkerDataById(((int)app.Properties["cId"]), mr.Id, 1);
                                        if (markersdata.Count == 1)
                                        {
                                            pin.Data = markersdata[0];
                                            pin.Position = new Position(markersdata[0].Lat, markersdata[0].Lng);
                                        }
                                        // Same avatar URL scheme as SetPoints. A new
                                        // RandomString(4) is added as g on every call, so each URL
                                        // built here differs.
                                        pin.Avatar = string.Format("http://{0}/agent2gors/reqimg.aspx?avt={1}&cid={2}&g={3}",
                                        app.Properties["serverUrl"].ToString(), mr.Id,
                                        app.Properties["cId"].ToString(), TextGenerator.RandomString(4));
                                        selectedMapPin = pin;
                                        (app.ActivePage as MapPage).ShowUserPinInfoPanel(pin);
                                    }
                                }
                            });
                        }
                        UserDialogs.Instance.ActionSheet(actions);
                    }
                    else
                    {
                        ShowError("NOKTAYA ATANMIŞ SATIŞ DESTEK PERSONELİ YOK!");
                    }
                }
                else
                {
                    ShowError("NOKTAYA ATANMIŞ SATIŞ DESTEK PERSONELİ YOK!");
                }
            };
            

            // Opens the external navigation app toward the selected pin.
            var btngo = new Agent2GOButton
            {
                Style = _btndutystyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.BTN_GO
            };
            btngo.Clicked += (s, e) =>
            {
                // Uses the coordinates in the pin's Data rather than pin.Position, so it needs a
                // pin with marker data.
                Agent2GOApp.ServiceManager.OpenNavigationApp(selectedMapPin.Data.Lat, selectedMapPin.Data.Lng, selectedMapPin.Title);
            };

            btninforeports = new Agent2GOButton
            {
                Style = _btnyesstyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.MSG_REPORTS
            };
            btninforeports.Clicked += (s, e) =>
            {
                // Opens the reports page for the selected point.
                app.MasterPage.OpenDetailPage(new PoiCardFirstPage(selectedMapPin));
            };

            var btnclose = new Agent2GOButton
            {
                Style = _btncloseallstyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.BTN_CLOSE
            };
            // Hides the point panel and clears the map selection without touching the routes
            // already drawn.
            btnclose.Clicked += (s, e) =>
            {
                stackinfo.IsVisible = false;
                map.SelectedPin = null;
            };

            var btnsendduty = new Agent2GOButton
            {
                Style = _btnrprtstyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.BTN_SENDDUTY
            };
            btnsendduty.Clicked += (s, e) =>
            {
                // The first AddDutyPage argument is false here and true in the user panel's duty
                // button; the selected pin's Id is passed in both cases.
                app.MasterPage.OpenDetailPage(new AddDutyPage(false, this.selectedMapPin.Id, -1, null));
            };


            // Seven star columns weighted 1,4,4,4,3,4,1, totalling 21. The outer 1-star columns
            // hold nothing, so a 4-star button gets 4/21 of the width. The single row is 30 high
            // on iOS, 45 on Android and 0 on Windows Phone.
            Grid grd = new Grid
            {
                ColumnSpacing = 2,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Xamarin.Forms.Color.Transparent,
                RowDefinitions = {
                    new RowDefinition { Height= new GridLength(Device.OnPlatform(30, 45, 0), GridUnitType.Absolute)}
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },  //0
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },  //1
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },  //2
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },  //3
                    new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },  //4
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },  //5 
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } //6
                }
            };
            grd.Children.Add(btnspvgo, 1, 0);
            grd.Children.Add(btninforeports, 2, 0);
            grd.Children.Add(btnsendduty, 3, 0);
            grd.Children.Add(btngo, 4, 0);
            grd.Children.Add(btnclose, 5, 0);

            // Point panel: avatar and three stacked labels on top, the button grid below. It
            // starts hidden.
            stackinfo = new Frame
            {
                HasShadow = true,
                OutlineColor = Helpers.Color.LightGray.ToFormsColor(),
                Margin = new Thickness(5, 5, 5, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                HeightRequest = 210,
                BackgroundColor = Xamarin.Forms.Color.White,
                Content = new StackLayout()
                {
                    Spacing =0,
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    BackgroundColor = Xamarin.Forms.Color.White,
                    Children = {
                        new StackLayout(){
                            // Header row: avatar, the three-label column, then the right-aligned
                            // label.
                            BackgroundColor = Xamarin.Forms.Color.Transparent,
                            Orientation = StackOrientation.Horizontal,
                            VerticalOptions = LayoutOptions.Center,
                            Children = {
                              imgAvatar,
                              new StackLayout() {
                                    BackgroundColor = Xamarin.Forms.Color.Transparent,
                                    Padding = new Thickness(5, 0, 0, 0),
                                    Orientation = StackOrientation.Vertical,

                                    Children = {
                                         lbluserheader,
                                         lbluserheaderinfo,
                                         lbluserheaderinfokm
                                      }
                                },
                              lbluserheadervsinfo
                              }
                        },
                        new StackLayout(){
                            BackgroundColor = Xamarin.Forms.Color.Transparent,
                            Padding = new Thickness(0, 8, 0, 0),
                            Orientation = StackOrientation.Horizontal,
                            VerticalOptions = LayoutOptions.Center,
                            HeightRequest = 45,
                            Children = {
                                grd
                            }
                        }
                    }
                }
            };

            // User panel avatar. Tapping it opens the staff card first page for the selected pin.
            imgAvatarper = new CircleImage
            {
                WidthRequest = 72,
                HeightRequest = 72,

                BorderColor = Helpers.Color.DarkGray.ToFormsColor(),
                FillColor = Xamarin.Forms.Color.Transparent,
                BorderThickness = 1,
                Source = ImageSource.FromFile("uperson.png")
            };

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                app.MasterPage.OpenDetailPage(new StaffCardFirstPage(selectedMapPin));                
            };
            imgAvatarper.GestureRecognizers.Add(tapGestureRecognizer);

            // User panel labels, centred: name, group text, distance text and the right-aligned
            // visit figures.
            lbluserheaderper = new Label
            {
                Text = "",
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                TextColor = Xamarin.Forms.Color.Black,
                HorizontalTextAlignment = TextAlignment.Center
            };

            lbluserheaderinfoper = new Label
            {
                Text = "",
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                TextColor = Helpers.Color.DarkGray.ToFormsColor(),
                HorizontalTextAlignment = TextAlignment.Center
            };

            lbluserheaderinfokmper = new Label
            {
                Text = "",
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                TextColor = Helpers.Color.DarkGray.ToFormsColor(),
                HorizontalTextAlignment = TextAlignment.Center
            };

            lbluserheadervsinfoper = new Label
            {
                Text = "",
                FontSize = 24,
                FontAttributes = FontAttributes.Bold,
                TextColor = Xamarin.Forms.Color.Black,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Calls the selected user after a confirmation dialog.
            btncallper = new Agent2GOButton
            {
                Style = _btnyesstyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = "Ara"
            };
            // The dialog shows translatedNumber as it is at tap time. The dial goes through the
            // IDialer dependency only if one is registered; otherwise nothing happens after the
            // user confirms.
            btncallper.Clicked += async (s, e) =>
            {
                bool answer = await DisplayAlert(app.language.MSG_DIALNUMBER, string.Format(app.language.MSG_WDIALNUM, translatedNumber), app.language.MSG_YES, app.language.MSG_NO);
                if (answer)
                {
                    var dialer = DependencyService.Get<IDialer>();
                    if (dialer != null)
                        dialer.Dial(translatedNumber);
                }
            };

            btnmsgper = new Agent2GOButton
            {
                Style = _btnmerchinfostyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.BTN_SENDMSG
            };
            // Opens a conversation with the selected user, using the name currently shown in the
            // panel header.
            btnmsgper.Clicked += (s, e) =>
            {
                app.MasterPage.OpenDetailPage(new ChattingConvPage(app, selectedMapPin.Id, lbluserheaderper.Text));
            };

            btndutyper = new Agent2GOButton
            {
                Style = _btnrprtstyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.BTN_SENDDUTY
            };
            btndutyper.Clicked += (s, e) =>
            {
                app.MasterPage.OpenDetailPage(new AddDutyPage(true, this.selectedMapPin.Id, -1, null));
            };

            btnpastper = new Agent2GOButton
            {
                Style = _btnspvstyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.BTN_PAST
            };
            // Switches to track mode: the date is reset to today, the radius frame is hidden, the
            // date frame is shown, and today's steps are loaded. These calls go through
            // app.ActivePage, which the constructor set to this page.
            btnpastper.Clicked += (s, e) =>
            {
                datepicker.Date = DateTime.Today;
                (app.ActivePage as MapPage).SetFrameBtnVisible(false);
                (app.ActivePage as MapPage).SetFrameDatePickerVisible(true);
                (app.ActivePage as MapPage).AddUserCoords();
            };

            btnrouteper = new Agent2GOButton
            {
                Style = _btnroutestyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.BTN_ROUTE
            };
            // Opens a browser page whose URL carries the server address, the escaped user name and
            // password, the fixed id 1156 and the active user pin id. It relies on
            // ShowUserPinInfoPanel having set ActiveMapPinUserId.
            btnrouteper.Clicked += (s, e) =>
            {
                app.MasterPage.OpenDetailPage(new BrowserRPPage("http://" + app.Properties["serverUrl"].ToString() + "/agent/mobiles/wallreportrouter.aspx?unm=" + Uri.EscapeDataString(app.Properties["uName"].ToString()) + "&psw=" + Uri.EscapeDataString(app.Properties["uPass"].ToString()) + "&id=" + 1156 + "&userid=" + app.ActiveMapPinUserId.ToString(), "Rut Uyumluluk"));
            };

            btnreportsper = new Agent2GOButton
            {
                Style = _btnallstyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.MSG_REPORTS
            };
            // Opens the staff card first page, the same target as tapping the user avatar.
            btnreportsper.Clicked += (s, e) =>
            {
                app.MasterPage.OpenDetailPage(new StaffCardFirstPage(selectedMapPin));
            };

            btngoper = new Agent2GOButton
            {
                Style = _btndutystyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.BTN_GO
            };
            // Same navigation as the point panel's button, again reading Data.Lat and Data.Lng.
            btngoper.Clicked += (s, e) =>
            {
                Agent2GOApp.ServiceManager.OpenNavigationApp(selectedMapPin.Data.Lat, selectedMapPin.Data.Lng, selectedMapPin.Title);
            };

            btncloseper = new Agent2GOButton
            {
                Style = _btncloseallstyle,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Text = app.language.BTN_CLOSE
            };
            // Outside track mode it only hides the panel and clears the selection.
            btncloseper.Clicked += (s, e) =>
            {
                if (!frmdatepicker.IsVisible)
                {
                    stackinfoper.IsVisible = false;
                    map.SelectedPin = null;
                }
                else
                {
                    // In track mode it also hides the date frame, removes polylines and reloads
                    // the markers with SetPoints, which replaces the step pins and routes. frmbtn
                    // keeps the visibility the past button gave it.
                    stackinfoper.IsVisible = false;
                    SetFrameDatePickerVisible(false);
                    map.SelectedPin = null;
                    map.Polylines = null;
                    this.SetPoints();
                }
            };

            // Two rows, six columns weighted 1,4,4,4,4,1. The outer columns are empty margins, so
            // each of the four buttons per row gets 4/18 of the width.
            Grid grdper = new Grid
            {
                ColumnSpacing = 2,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Xamarin.Forms.Color.Transparent,
                RowDefinitions = {
                    new RowDefinition { Height= new GridLength(Device.OnPlatform(30, 45, 0), GridUnitType.Absolute)},
                    new RowDefinition { Height= new GridLength(Device.OnPlatform(30, 45, 0), GridUnitType.Absolute)}
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },  //0
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },  //1
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },  //2
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },  //3
                    new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },  //4
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } //5
                }
            };

            // Row 0 holds call, message, duty and close. Row 1 holds past, route, reports and go.
            grdper.Children.Add(btncallper, 1, 0);
            grdper.Children.Add(btnmsgper, 2, 0);
            grdper.Children.Add(btndutyper, 3, 0);
            grdper.Children.Add(btncloseper, 4, 0);
            grdper.Children.Add(btnpastper, 1, 1);
            grdper.Children.Add(btnrouteper, 2, 1);
            grdper.Children.Add(btnreportsper, 3, 1);
            grdper.Children.Add(btngoper, 4, 1);

            stackinfoper = new Frame
            {
                HasShadow = true,
                OutlineColor = Helpers.Color.LightGray.ToFormsColor(),
                Margin = new Thickness(5, 5, 5, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                HeightRequest = 280,
                BackgroundColor = Xamarin.Forms.Color.White,
                Content = new StackLayout()
                {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    BackgroundColor = Xamarin.Forms.Color.White,
                    Children = {
                        new StackLayout(){
                            BackgroundColor = Xamarin.Forms.Color.Transparent,
                            Orientation = StackOrientation.Horizontal,
                            VerticalOptions = LayoutOptions.Center,
                            Children = {
                                imgAvatarper,
                                new StackLayout() {
                                    BackgroundColor = Xamarin.Forms.Color.Transparent,
                                    Padding = new Thickness(5, 0, 0, 0),
                                    Orientation = StackOrientation.Vertical,

                                    Children = {
                                        lbluserheaderper,
                                        lbluserheaderinfoper,
                                        lbluserheaderinfokmper
                                    }
                                },
                                lbluserheadervsinfoper
                            }
                        },
                        new StackLayout(){
                            BackgroundColor = Xamarin.Forms.Color.Transparent,
                            Padding = new Thickness(0, 8, 0, 0),
                            Orientation = StackOrientation.Horizontal,
                            VerticalOptions = LayoutOptions.Center,
                            HeightRequest = 180,
                            Children = {
                                grdper
                            }
                    }
                    }
                }
            };

            // Only the width is proportional, so each panel spans the full width at the top. x=1
            // and y=0 are absolute units. The user panel's height is fixed at 214 and the point
            // panel's at 164 here.
            AbsoluteLayout.SetLayoutBounds(stackinfoper, new Rectangle(1, 0, 1, 214));
            AbsoluteLayout.SetLayoutFlags(stackinfoper, AbsoluteLayoutFlags.WidthProportional);

            AbsoluteLayout.SetLayoutBounds(stackinfo, new Rectangle(1, 0, 1, 164));
            AbsoluteLayout.SetLayoutFlags(stackinfo, AbsoluteLayoutFlags.WidthProportional);

            // With only YProportional set, y=1 places the frame at the bottom. x=0 and the 290×80
            // size are absolute units. Both bottom frames get these same bounds.
            AbsoluteLayout.SetLayoutBounds(frmdatepicker, new Rectangle(.0, 1, 290, 80));
            AbsoluteLayout.SetLayoutFlags(frmdatepicker, AbsoluteLayoutFlags.YProportional);

            AbsoluteLayout.SetLayoutBounds(frmbtn, new Rectangle(.0,1, 290, 80));
            AbsoluteLayout.SetLayoutFlags(frmbtn, AbsoluteLayoutFlags.YProportional);

            // With all flags set, (1,1,1,1) makes the map fill the whole layout.
            AbsoluteLayout.SetLayoutBounds(map, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(map, AbsoluteLayoutFlags.All);
            // The map is added first so the frames and panels added after it are drawn over it.
            var absoluteLayout = new AbsoluteLayout();
            absoluteLayout.Children.Add(map);
            absoluteLayout.Children.Add(frmdatepicker);
            absoluteLayout.Children.Add(frmbtn);
            absoluteLayout.Children.Add(stackinfo);
            absoluteLayout.Children.Add(stackinfoper);
            Content = absoluteLayout;

            // The icon is chosen once at construction. The tap handler only flips isShowHide and
            // frmbtn visibility; the icon is updated the next time SetPoints runs.
            tbShowHide = new ToolbarItem("btnshowhide", isShowHide ? "ico_hide.png": "ico_show.png", () =>
            {
                isShowHide = !isShowHide;
                frmbtn.IsVisible = isShowHide;
            },ToolbarItemOrder.Default, 0);
            ToolbarItems.Add(tbShowHide);

            // Opens the filter page with the shared pin collection. The icon changes to the active
            // variant when app.appliedFilters is non-empty.
            tbFind = new ToolbarItem("btnfilter", app.appliedFilters.Count == 0? "ico_filter.png": "ico_filterav.png", () =>
            {
                app.MasterPage.OpenDetailPage(new MapFilterPage(app,this._pins));
            }, ToolbarItemOrder.Default, 0);
            ToolbarItems.Add(tbFind);

            var tbSearch = new ToolbarItem("btnfind", "ico_find.png", () =>
            {
                // Opens the point search page with the shared pin collection; hidden pins are
                // included because SetPoints adds them with IsVisible false.
                app.MasterPage.OpenDetailPage(new PointSearchPage(this._pins, false));
            }, ToolbarItemOrder.Default, 0);
            ToolbarItems.Add(tbSearch);

            // Must run before any handler that uses app.ActivePage, such as the action sheet
            // entries and the past button.
            app.ActivePage = this;
            // Same rule as the apply button: a latitude of 0 means no fix yet, so the page waits 5
            // seconds once before loading or reporting that no position was found.
            if (app.Latitude == 0)
            {
                UserDialogs.Instance.ShowLoading("Konum Aranıyor.", MaskType.Black);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(5000);
                    if (app.Latitude != 0)
                    {
                        UserDialogs.Instance.HideLoading();
                        SetPoints();
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        ShowError("Konum Bulunamadı.");
                    }
                });
            }
            else
            {
                SetPoints();
            }
        }

        /// <summary>
        /// Ignored while a track is shown. Otherwise it re-enables the point panel button and
        /// writes the error text into the point panel label only, even when the user panel is open.
        /// </summary>
        void Map_RouteCalculationFailed(object sender, TKGenericEventArgs<TK.CustomMap.Models.TKRouteCalculationError> e)
        {
            if (_iscalcdistanceoff)
                return;
            Device.BeginInvokeOnMainThread(() => {
                btnmerchinfo.IsEnabled = true;
                lbluserheaderinfokm.Text = "Mesafe Hesaplamada Hata!";
            });
        }

        /// <summary>
        /// Ignored while a track is shown. Otherwise the result is written on the main thread into
        /// the label of the panel matching the selected pin's type.
        /// </summary>
        void Map_RouteCalculationFinished(object sender, TKGenericEventArgs<TKRoute> e)
        {
            if (_iscalcdistanceoff)
                return;
            Device.BeginInvokeOnMainThread(() => {
                btnmerchinfo.IsEnabled = true;

                // TravelTime is in seconds. Example: 4500 s gives 1 hour 15 minutes and the
                // "sa./dk." form; 600 s gives only the minutes form, "10 dk.". Whole days are not
                // shown separately.
                var ts = TimeSpan.FromSeconds(e.Value.TravelTime);
                var travelt = "";
                if (ts.Hours > 0)
                    travelt = string.Format("{0} sa. {1} dk.", ts.Hours, ts.Minutes);
                else
                    travelt = string.Format("{0} dk.", ts.Minutes);
                if (selectedMapPin != null)
                {
                    if (selectedMapPin.Type == MarkerType.POI)
                    {
                        // Distance is in metres. Only an exact distance of 0 gives the "already
                        // there" text. Otherwise, for example, 2500 m is formatted as 2.5 with at
                        // most two decimals, using the current culture's separator.
                        if (e.Value.Distance / 1000 == 0)
                            lbluserheaderinfokm.Text = "Ordasınız...";
                        else
                            lbluserheaderinfokm.Text = string.Format("{0:0.##}", (e.Value.Distance / 1000)) + " km, " + travelt + " uzaktasınız.";

                        // The text is also stored on the pin in DistanceStr, so it travels with
                        // the pin to pages that receive it.
                        if (selectedMapPin != null)
                            selectedMapPin.DistanceStr = lbluserheaderinfokm.Text;
                    }
                    else
                    {
                        if (e.Value.Distance / 1000 == 0)
                            lbluserheaderinfokmper.Text = "Ordasınız...";
                        else
                            lbluserheaderinfokmper.Text = string.Format("{0:0.##}", (e.Value.Distance / 1000)) + " km, " + travelt + " uzaktasınız.";

                        if (selectedMapPin != null)
                            selectedMapPin.DistanceStr = lbluserheaderinfokmper.Text;
                    }

                }
            });
        }

        /// <summary>
        /// Fills and shows the user panel for a pin. It may be called from pin selection or from
        /// the SDE action sheet with a pin that is not on the map.
        /// </summary>
        public void ShowUserPinInfoPanel(MapPin pin)
        {
            reports = null;
            // Clears the previous user's number so the call button never dials it while the new
            // lookup is running.
            translatedNumber = null;

            // Reset so the route started below can fill the distance label again after a track
            // view.
            _iscalcdistanceoff = false;

            selectedMapPin = pin;

            // A non-negative id enables AddUserCoords and identifies the user for the route report
            // URL.
            app.ActiveMapPinUserId = pin.Id;

            _lines.Clear();

            // This task only posts the UI update to the main thread. All panel labels, the avatar,
            // the route and the panel visibility are set there.
            Task.Factory.StartNew(() =>
            {
                Device.BeginInvokeOnMainThread(() => {
                    lbluserheadervsinfoper.Text = "";
                    lbluserheaderinfokmper.Text = app.language.MSG_KMCALCULATING;
                    imgAvatarper.Source = pin.Avatar;
                    lbluserheaderper.Text = pin.Title;
                    if (pin.Data != null)
                    {
                        lbluserheaderinfoper.Text = pin.Data.Group1 + "/" + pin.Data.Group2;
                        // Both counts zero give an empty label; otherwise the text is "TVS/TRU".
                        // Example: TVS 3 and TRU 5 show "3/5".
                        if (pin.Data.TRU + pin.Data.TVS == 0)
                            lbluserheadervsinfoper.Text = "";
                        else
                            lbluserheadervsinfoper.Text = pin.Data.TVS.ToString() + "/" + pin.Data.TRU.ToString();
                    }
                    else
                    {
                        // Without marker data, the distance label shows the no-location text. The
                        // route below is still requested toward pin.Position, which is (0,0) for
                        // pins built by the action sheet.
                        lbluserheaderinfokmper.Text = "<Konum Yok>";
                    }
                    // The route list is replaced by one red driving route from the device to the
                    // pin. Its callbacks then fill the user panel distance label.
                    _routes.Clear();
                    _routes.Add(new TKRoute
                    {
                        Source = new Position(app.Latitude, app.Longitude),
                        Destination = pin.Position,
                        Color = Xamarin.Forms.Color.Red,
                        LineWidth = 4,
                        TravelMode = TKRouteTravelMode.Driving
                    });

                    map.Routes = _routes;

                    stackinfoper.IsVisible = true;
                });
            });

            // The phone lookup runs separately from the UI task and stores the converted number in
            // translatedNumber. Service errors are passed to ShowError from the background thread.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                    {
                        Data.User udetail = Agent2GOApp.ServiceManager.GetUserInfo((int)app.Properties["cId"], pin.Id);
                        translatedNumber = PhonewordTranslator.ToNumber(udetail.Phone);
                    }
                }
                catch (Exception ex)
                {
                    ShowError(ex.Message);
                }

            });
        }

        /// <summary>
        /// Fills and shows the point panel. ActiveMapPinUserId is set to -1, so AddUserCoords does
        /// nothing while a point is selected.
        /// </summary>
        public void ShowPoiPinInfoPanel(MapPin pin)
        {
            reports = null;
            app.ActiveMapPinUserId = -1;

            selectedMapPin = pin;

            _iscalcdistanceoff = false;

            _lines.Clear();
            // The info button stays disabled until a route callback reports a distance or an
            // error. The reports button is re-enabled here and may be disabled again by the fetch
            // below.
            btnmerchinfo.IsEnabled = false;
            btninforeports.IsEnabled = true;
            lbluserheaderinfokm.Text = app.language.MSG_KMCALCULATING;

            // SetPoints sets avatars only for pins that passed the filters, so a point pin without
            // one gets its URL built here on first display.
            if (pin.Avatar == null)
            {
                pin.Avatar = string.Format("http://{0}/agent2gors/reqimg.aspx?poi={1}&cid={2}&g={3}",
                        app.Properties["serverUrl"].ToString(), pin.Id, 
                        app.Properties["cId"].ToString(), TextGenerator.RandomString(4));
            }
            imgAvatar.Source = ImageSource.FromUri(new Uri(pin.Avatar));


            lbluserheader.Text = pin.Title;
            // When the pin has no data, the group label is left unchanged.
            if (pin.Data != null)
                lbluserheaderinfo.Text = pin.Data.Group1 + "/" + pin.Data.Group2;
            lbluserheadervsinfo.Text = "";

            // Same single driving route as the user panel. Its result goes to lbluserheaderinfokm
            // because the pin type is not User.
            _routes.Clear();
            _routes.Add(new TKRoute
            {
                Source = new Position(app.Latitude, app.Longitude),
                Destination = pin.Position,
                Color = Xamarin.Forms.Color.Red,
                LineWidth = 4,
                TravelMode = TKRouteTravelMode.Driving
            });

            map.Routes = _routes;

            btnmerchinfo.Text = app.language.BTN_POICARD;
            stackinfo.IsVisible = true;

            // The responsible-user list is fetched synchronously on the calling thread. Any
            // exception disables btnspvgo and leaves merchsresponsible as it was before.
            try
            {
                merchsresponsible = Agent2GOApp.ServiceManager.GetPoiRouteMerchs((int)app.Properties["cId"], selectedMapPin.Id);
                if (merchsresponsible.Count == 0)
                    btnspvgo.IsEnabled = false;
                else
                    btnspvgo.IsEnabled = true;
            }
            catch(Exception)
            {
                btnspvgo.IsEnabled = false;

            }

            // Fetches the point's reports in the background. A null or empty result disables the
            // reports button on the main thread; a thrown exception leaves the button enabled and
            // goes to ShowError.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                    {
                        reports = Agent2GOApp.ServiceManager.GetPoiReports((int)app.Properties["cId"],
                            (int)app.Properties["uId"], pin.Id);

                        if (reports == null)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                btninforeports.IsEnabled = false;
                            });
                        }
                        else
                        {
                            if (reports.Length == 0)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    btninforeports.IsEnabled = false;
                                });
                            }
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    ShowError(ex.Message);
                }
            });
        }

        /// <summary>
        /// Both panels are hidden when the map reports no selected pin, before the event argument
        /// is examined.
        /// </summary>
        private void Map_PinSelected(object sender, TKGenericEventArgs<TKCustomMapPin> e)
        {
            if (this.map.SelectedPin == null)
            {
                this.stackinfo.IsVisible = false;
                stackinfoper.IsVisible = false;
                return;
            }
            if (e.Value != null)
            {
                // Reset first so that only the user panel path, which sets it to the pin's id,
                // leaves a user active.
                app.ActiveMapPinUserId = -1;
                selectedMapPin = e.Value as MapPin;
                this.stackinfo.IsVisible = false;
                stackinfoper.IsVisible = false;
                // Both panels are hidden, then the one matching the pin type is shown. The user
                // panel is also made visible by its own queued UI update.
                if (selectedMapPin.Type == MarkerType.User)
                {
                    this.ShowUserPinInfoPanel(e.Value as MapPin);
                    stackinfoper.IsVisible = true;
                }
                else
                {
                    this.ShowPoiPinInfoPanel(e.Value as MapPin);
                    this.stackinfo.IsVisible = true;
                }
                return;
            }
            // Reached when the map has a selection but the event carries no pin; only the point
            // panel is hidden.
            this.stackinfo.IsVisible = false;
        }

        /// <summary>
        /// Maps the one-letter codes R, B, Y, P and Z to colours. Any other value, including null,
        /// gives green.
        /// </summary>
        Xamarin.Forms.Color GetPinColor(string val)
        {
            if (val == "R")
                return Xamarin.Forms.Color.Red;
            else if (val == "B")
                return Xamarin.Forms.Color.Blue;
            else if (val == "Y")
                return Xamarin.Forms.Color.Yellow;
            else if (val == "P")
                return Xamarin.Forms.Color.Purple;
            else if (val == "Z")
                return Xamarin.Forms.Color.Gray;
            else
                return Xamarin.Forms.Color.Green;
        }


        /// <summary>
        /// Returns whether a marker passes app.appliedFilters. With no filters at all, every marker
        /// passes. Within one group (F1, F2, F3), the selected filters are alternatives; across
        /// groups, all must match; a group with nothing selected counts as matched.
        /// </summary>
        bool IsMarkerInCriteria(MarkerData marker)
        {
            if (app.appliedFilters.Count == 0)
            {
                return true;
            }
            else
            {
                var filter1Matches = false;
                var filter2Matches = false;
                var filter3Matches = false;


                if (marker.Type == MarkerType.User)
                {
                    // Only selected filters of the marker's own type count. Their trimmed Title is
                    // compared to the marker's Filter1–3 with an exact, case-sensitive match.
                    var selfilt1 = app.appliedFilters.Where(x => x.Type == MarkerType.User && x.IsSelected && x.Group == "F1").ToList();
                    var selfilt2 = app.appliedFilters.Where(x => x.Type == MarkerType.User && x.IsSelected && x.Group == "F2").ToList();
                    var selfilt3 = app.appliedFilters.Where(x => x.Type == MarkerType.User && x.IsSelected && x.Group == "F3").ToList();

                    // If filters exist but none is selected for this type, the marker is hidden.
                    // This holds even when only the other type has selections.
                    if (selfilt1.Count == 0 && selfilt2.Count == 0 && selfilt3.Count == 0)
                        return false;

                    // Example: F1 selections {"A","B"}, none in F2, F3 selection {"X"}. A marker
                    // with Filter1 "B" and Filter3 "X" passes; the same marker with Filter3 "Y"
                    // fails.
                    if (selfilt1.Count > 0)
                    {
                        foreach (var f in selfilt1)
                        {
                            if (f.Title.Trim() == marker.Filter1)
                            {
                                filter1Matches = true;
                                break;
                            }
                        }
                    }
                    else
                        filter1Matches = true;

                    if (selfilt2.Count > 0)
                    {
                        foreach (var f in selfilt2)
                        {
                            if (f.Title.Trim() == marker.Filter2)
                            {
                                filter2Matches = true;
                                break;
                            }
                        }
                    }
                    else
                        filter2Matches = true;

                    if (selfilt3.Count > 0)
                    {
                        foreach (var f in selfilt3)
                        {
                            if (f.Title.Trim() == marker.Filter3)
                            {
                                filter3Matches = true;
                                break;
                            }
                        }
                    }
                    else
                        filter3Matches = true;
                    return filter1Matches && filter2Matches && filter3Matches;
                }
                else if (marker.Type == MarkerType.POI)
                {
                    // Same rules as the user branch, applied to filters of type POI.
                    var selfilt1 = app.appliedFilters.Where(x => x.Type == MarkerType.POI && x.IsSelected && x.Group == "F1").ToList();
                    var selfilt2 = app.appliedFilters.Where(x => x.Type == MarkerType.POI && x.IsSelected && x.Group == "F2").ToList();
                    var selfilt3 = app.appliedFilters.Where(x => x.Type == MarkerType.POI && x.IsSelected && x.Group == "F3").ToList();

                    if (selfilt1.Count == 0 && selfilt2.Count == 0 && selfilt3.Count == 0)
                        return false;

                    if (selfilt1.Count > 0)
                    {
                        foreach (var f in selfilt1)
                        {
                            if (f.Title.Trim() == marker.Filter1)
                            {
                                filter1Matches = true;
                                break;
                            }
                        }
                    }
                    else
                        filter1Matches = true;

                    if (selfilt2.Count > 0)
                    {
                        foreach (var f in selfilt2)
                        {
                            if (f.Title.Trim() == marker.Filter2)
                            {
                                filter2Matches = true;
                                break;
                            }
                        }
                    }
                    else
                        filter2Matches = true;

                    if (selfilt3.Count > 0)
                    {
                        foreach (var f in selfilt3)
                        {
                            if (f.Title.Trim() == marker.Filter3)
                            {
                                filter3Matches = true;
                                break;
                            }
                        }
                    }
                    else
                        filter3Matches = true;
                    return filter1Matches && filter2Matches && filter3Matches;
                }
                // Marker types other than User and POI are never filtered out.
                return true;
            }
        }
        
        /// <summary>
        /// Reloads all markers within distance of the current position and redraws pins, circle and
        /// region. It is called from the constructor, the apply button and the user panel's close
        /// button.
        /// </summary>
        public void SetPoints()
        {
            tbFind.Icon = app.appliedFilters.Count == 0 ? "ico_filter.png" : "ico_filterav.png";
            tbShowHide.Icon = isShowHide ? "ico_hide.png" : "ico_show.png";

            // The loading dialog is shown on the calling thread. It is hidden only by the last
            // main-thread post in the task, which is queued after the rebuild post, so it closes
            // after the pins are drawn.
            UserDialogs.Instance.ShowLoading(app.language.MSG_LOADING, MaskType.Black);

            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                    {
                        // The server query uses company, user, current position and the kilometre
                        // radius. The whole call runs on the background task.
                        List<MarkerData> markers = Agent2GOApp.ServiceManager.GetMapMarkers(Convert.ToInt32(app.Properties["cId"]),
                                                                        Convert.ToInt32(app.Properties["uId"]),
                                                                        app.Latitude, app.Longitude, distance);

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                // The shared collections are cleared and refilled on the main
                                // thread. Any step pins and routes from a track view are dropped
                                // here.
                                _pins.Clear();

                                _circles.Clear();
                                _lines.Clear();
                                _routes.Clear();

                                // Only pins that pass the filters are counted and given avatars.
                                // Filtered-out pins are still added with IsVisible false.
                                int managerCount = 0, sdeCount = 0, poiCount = 0;
                                foreach (var marker in markers)
                                {
                                    var mp = new MapPin()
                                    {
                                        Id = marker.Id,
                                        Title = marker.Description,
                                        Position = new Position(marker.Lat, marker.Lng),
                                        Type = marker.Type,
                                        Data = marker,
                                        Image = marker.IconData != null ? ImageSource.FromStream(() => new MemoryStream(marker.IconData)) : null,
                                        IsVisible = this.IsMarkerInCriteria(marker)
                                    };

                                    if (mp.IsVisible )
                                    {
                                        if (mp.Type == MarkerType.User)
                                        {
                                            // Users whose Group1 equals this exact literal count
                                            // in managerCount; every other visible user counts in
                                            // sdeCount.
                                            if (marker.Group1 == "Yönetici")
                                                managerCount++;
                                            else
                                                sdeCount++;
                                            // Both avatar URLs use reqimg.aspx with a fresh
                                            // four-character g value; users pass their id as avt
                                            // and points pass it as poi.
                                            mp.Avatar = string.Format("http://{0}/agent2gors/reqimg.aspx?avt={1}&cid={2}&g={3}", 
                                                app.Properties["serverUrl"].ToString(), marker.Id, 
                                                app.Properties["cId"].ToString(), TextGenerator.RandomString(4));

                                        }
                                        else if (mp.Type == MarkerType.POI)
                                        {
                                            mp.Avatar = string.Format("http://{0}/agent2gors/reqimg.aspx?poi={1}&cid={2}&g={3}", 
                                                app.Properties["serverUrl"].ToString(), marker.Id, 
                                                app.Properties["cId"].ToString(), TextGenerator.RandomString(4));
                                            poiCount++;
                                        }
                                    }
                                    // The anchor is set only for pins with a custom icon:
                                    // horizontally centred, 80% of the way down the image.
                                    if(mp.Image != null)
                                        mp.Anchor = new Point(0.5, .8);
                                    _pins.Add(mp);

                                }

                                // One circle marks the search area. distance is in kilometres and
                                // Radius in metres, so 5 km draws 5000 m. Fill and stroke use the
                                // same colour with alpha 50 and 100 out of 255.
                                _circles.Add(new TKCircle
                                {
                                    Center = new Position(app.Latitude, app.Longitude),
                                    Radius = distance * 1000,
                                    Color = Xamarin.Forms.Color.FromRgba(242, 144, 105, 50),
                                    StrokeColor = Xamarin.Forms.Color.FromRgba(242, 144, 105, 100),
                                    StrokeWidth = 3
                                });

                                // The collections are assigned again after refilling, and the
                                // region is recentered on the device with a 0.95 × distance span.
                                map.CustomPins = _pins;
                                map.Circles = _circles;
                                map.Routes = _routes;
                                map.MapRegion = MapSpan.FromCenterAndRadius(
                                    new Position(app.Latitude, app.Longitude),
                                    Distance.FromKilometers(distance * 0.95)
                                    );
                                // Reports the three counts through the MSG_POSMEAFOUND format, in
                                // the order managers, others, points.
                                ShowInfo(string.Format(app.language.MSG_POSMEAFOUND, managerCount, sdeCount, poiCount));
                            }
                            catch (Exception ex)
                            {
                                ShowError(ex.Message);
                            }

                        });
                    }
                    else
                    {
                        // Called from the background task when the service check fails.
                        ShowError(app.language.MSG_SERVERNOTEXISTS);
                    }

                }
                catch (Exception ex)
                {
                    ShowError(ex.Message);
                }
                Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());

            });
        }

        /// <summary>
        /// Draws one user's recorded steps for a day, today when no date is given. It returns
        /// immediately unless a user panel set ActiveMapPinUserId.
        /// </summary>
        public void AddUserCoords(DateTime? pDate = null)
        {
            if (app.ActiveMapPinUserId == -1)
                return;

            // Set before any route is added so the per-segment route callbacks leave the panel
            // labels alone. It stays set until a panel is shown again.
            _iscalcdistanceoff = true;
            UserDialogs.Instance.ShowLoading(app.language.MSG_LOADING, MaskType.Black);

            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                    {
                        // The walk starts at (0,0). A segment is added only when the previous
                        // step's latitude is above zero, so the first step never gets an incoming
                        // segment.
                        Position _lastpos = new Position(0, 0);
                        List<MarkerCoords> markers = new List<MarkerCoords>();
                        if (!pDate.HasValue)
                        {
                            markers = Agent2GOApp.ServiceManager.GetUserCoords(Convert.ToInt32(app.Properties["cId"]), app.ActiveMapPinUserId, DateTime.Today);
                        }
                        else
                        {
                            markers = Agent2GOApp.ServiceManager.GetUserCoords(Convert.ToInt32(app.Properties["cId"]), app.ActiveMapPinUserId, pDate.Value);
                        }

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {

                                // Replaces the map content with the track. Marker pins and the
                                // radius circle are dropped until SetPoints runs again.
                                _pins.Clear();

                                _circles.Clear();
                                _routes.Clear();
                                _lines.Clear();

                                // POI entries are added first with Id 0, because the counter is
                                // not advanced in this loop. Step entries then get Ids 1, 2, 3… in
                                // list order.
                                int _cnt = 0;
                                foreach (var m in markers)
                                {
                                    // POI entries are shown as Step-type pins with no data, so
                                    // selecting one does not open the user panel. Unlike
                                    // SetPoints, IconData is not checked for null.
                                    if (m.Type == MarkerType.POI)
                                    {
                                        var poiPin = new MapPin()
                                        {
                                            Id = _cnt,
                                            Title = m.Description,
                                            Position = new Position(m.Lat, m.Lng),
                                            Type = MarkerType.Step,
                                            Data = null,
                                            Image = ImageSource.FromStream(() => new MemoryStream(m.IconData)),
                                            Anchor = new Point(0.5, 0.8),
                                            IsVisible = true
                                        };

                                        _pins.Add(poiPin);
                                    }
                                }

                                // Steps are joined in the order the service returns them. Example:
                                // three steps give pins 1–3 and two walking routes, 1→2 and 2→3.
                                foreach (var m in markers)
                                {
                                    if (m.Type == MarkerType.Step)
                                    {
                                        _cnt++;
                                        _lines.Add(new Position(m.Lat, m.Lng));
                                        var mp = new MapPin()
                                        {
                                            Id = _cnt,
                                            Title = m.Description,
                                            Position = new Position(m.Lat, m.Lng),
                                            Type = MarkerType.Step,
                                            Data = null,
                                            Image = ImageSource.FromStream(() => new MemoryStream(m.IconData)),
                                            Anchor = new Point(0.5, 0.8),
                                            IsVisible = true
                                        };

                                        _pins.Add(mp);

                                        // A previous latitude of 0 or below, including the initial
                                        // (0,0), skips the segment to this step.
                                        if (_lastpos.Latitude > 0)
                                        {
                                            this._routes.Add(new TKRoute
                                            {
                                                Source = _lastpos,
                                                Destination = mp.Position,
                                                Color = Xamarin.Forms.Color.Red,
                                                LineWidth = 3,
                                                TravelMode = TKRouteTravelMode.Walking
                                            });
                                        }
                                        // Each step becomes the start of the next segment.
                                        _lastpos = mp.Position;

                                    }
                                }

                                // With at least one segment, the map centres on the last step with
                                // a 2 km radius. A day with a single step draws its pin but still
                                // shows the no-route error.
                                if (this._routes.Count > 0)
                                {
                                    map.MapRegion = MapSpan.FromCenterAndRadius(_lastpos,
                                    Distance.FromKilometers(2));
                                }
                                else
                                {
                                    ShowError(app.language.MSG_NOROUTE);
                                }
                            }
                            catch (Exception ex)
                            {
                                ShowError(ex.Message);
                            }
                            // Runs after both the success and error paths, so the loading dialog
                            // always closes once the main-thread part finishes.
                            UserDialogs.Instance.HideLoading();
                        });
                    }
                    else
                    {
                        // Service unavailable: the loading dialog is hidden on the main thread and
                        // the error is reported from the background task.
                        Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
                        ShowError(app.language.MSG_SERVERNOTEXISTS);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the service calls close the loading dialog the same way
                    // before the message is shown.
                    Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
                    ShowError(ex.Message);
                }

            });
        }

        /// <summary>
        /// Used by the past button (through app.ActivePage) and by the user panel's close button to
        /// enter and leave track mode.
        /// </summary>
        public void SetFrameDatePickerVisible(bool pVisible)
        {
            frmdatepicker.IsVisible = pVisible;
        }

        /// <summary>
        /// Shows or hides the point panel.
        /// </summary>
        public void SetFrameStackInfoVisible(bool pVisible)
        {
            stackinfo.IsVisible = pVisible;
        }

        /// <summary>
        /// Shows or hides the radius frame. Unlike the toolbar toggle, it leaves isShowHide
        /// unchanged.
        /// </summary>
        public void SetFrameBtnVisible(bool pVisible)
        {
            frmbtn.IsVisible = pVisible;
        }

    }
}
