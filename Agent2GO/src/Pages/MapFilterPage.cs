/*
 * Builds a filter screen whose list rows come from the pins passed in: one bold header row for
 * point pins and one for user pins, and under each header, for every filter slot 1 to 3, a row per
 * distinct slot name followed by indented rows per distinct slot value. The constructor lays out
 * the list and three buttons, then calls GenerateFilterItems, which rebuilds the row list and
 * restores earlier choices from app.appliedFilters. SetFlag takes a row position and copies a name
 * row's toggle onto the value rows of the same slot. The apply button replaces app.appliedFilters
 * with the rows, closes the page and asks an active MapPage to redraw with SetPoints.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using Agent2GO.Data;
using Agent2GO.Templates;
using Newtonsoft.Json;
using TK.CustomMap;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Agent2GO.Pages
{
    public class MapFilterPage : Agent2GOPage
    {
        /// <summary>
        /// Shared application object; it holds appliedFilters, the saved selection read when rows
        /// are built and rewritten when the user applies.
        /// </summary>
        Agent2GOApp app;

        /// <summary>
        /// Rows shown in the list. Each row's Index equals its position, because
        /// GenerateFilterItems clears the list and increments inx once per Add from 0, so SetFlag
        /// can index this list directly.
        /// </summary>
        List<MapFilter> filters = new List<MapFilter>();
        ListView lstmenu;
        public int ActiveInx = -1;

        /// <summary>
        /// Pins the rows are derived from; every item is cast to MapPin so its Type and Data filter
        /// fields can be read.
        /// </summary>
        ObservableCollection<TKCustomMapPin> _pins;

        /// <summary>
        /// Guard for SetFlag: it is true while a cascade runs, so any call that arrives during the
        /// loop returns at once instead of starting a second cascade.
        /// </summary>
        bool _isworking = false;

        public MapFilterPage(Agent2GOApp pApp, ObservableCollection<TKCustomMapPin> pData)
        {
            app = pApp;
            // Registers this instance on the app, replacing whatever page was stored there before.
            app.FilterPage = this;

            Title = "Filtre";
            Icon = null;
            _pins = pData;

            lstmenu = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(MenuItemMapFilterTemplate)),
                BackgroundColor = Color.White,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Agent2GO.Helpers.Color.LightGray.ToFormsColor(),
                HasUnevenRows = true
            };

            var buttonStyle = new Xamarin.Forms.Style(typeof(Xamarin.Forms.Button))
            {
                Setters = {
                    new Setter { Property = Xamarin.Forms.Button.BackgroundColorProperty, Value = Agent2GO.Helpers.Color.Blue.ToFormsColor() },
                    new Setter { Property = Xamarin.Forms.Button.TextColorProperty, Value = Xamarin.Forms.Color.White },
                    new Setter { Property = Xamarin.Forms.Button.BorderRadiusProperty, Value = 6 },
                }
            };

            var btnAll = new Agent2GOButton { 
                Style = buttonStyle, FontSize = 12, Text = "Tümünü Seç", VerticalOptions = LayoutOptions.FillAndExpand,HorizontalOptions = LayoutOptions.FillAndExpand};
            // Marks every row, header rows included, selected; it changes IsSelected directly and
            // does not go through SetFlag.
            btnAll.Clicked += (s, e) => {
                foreach(var flt in filters){
                    flt.IsSelected = true;
                }
            };
            var btnNone = new Agent2GOButton { 
                Style = buttonStyle, FontSize = 12, Text = "Tümünü Kaldır", VerticalOptions = LayoutOptions.FillAndExpand,HorizontalOptions = LayoutOptions.FillAndExpand};
            btnNone.Clicked += (s, e) => {
                foreach(var flt in filters){
                    flt.IsSelected = false;
                }
            };
            var btnGo = new Agent2GOButton { 
                Style = buttonStyle, FontSize = 12, Text = "Uygula", VerticalOptions = LayoutOptions.FillAndExpand,HorizontalOptions = LayoutOptions.FillAndExpand};
            btnGo.Clicked += (s, e) => {
                // The saved list is emptied first, so after applying it holds exactly the current
                // rows, selected or not, and GenerateFilterItems can restore each row's state on
                // the next visit.
                app.appliedFilters.Clear();
                foreach(var flt in filters){
                    // The match on Title, Group and Type is the same key GenerateFilterItems uses
                    // for de-duplication and restoring, so only the first row with a given key is
                    // kept.
                    if(app.appliedFilters.FindIndex(x=>x.Title == flt.Title && x.Group == flt.Group && x.Type == flt.Type) == -1){
                        app.appliedFilters.Add(flt);
                    }
                }
                // The pop is requested without waiting for it to finish, so SetPoints runs while
                // the page may still be closing.
                app.MasterPage.Detail.Navigation.PopAsync();
                if(app.ActivePage is MapPage){
                    (app.ActivePage as MapPage).SetPoints();
                }
            };

            Grid grButtons = new Grid { 
                VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, ColumnSpacing=6};
            // Device.OnPlatform takes the iOS, Android and Windows Phone values in that order,
            // giving a 36-unit button row on iOS and 46 on Android.
            grButtons.RowDefinitions.Add(new RowDefinition {Height = new GridLength(Device.OnPlatform(36,46,0))});
            // Star widths 1:3:3:3:1 split the width into 11 parts; the buttons sit in columns 1 to
            // 3, each 3/11 wide, with 1/11 margins at both ends.
            grButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)});
            grButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star)});
            grButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star)});
            grButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star)});
            grButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)});
            grButtons.Children.Add(btnNone, 1, 0);
            grButtons.Children.Add(btnAll, 2, 0);
            grButtons.Children.Add(btnGo, 3, 0);

            StackLayout stFooter = new StackLayout { Padding = new Thickness(4, 10, 10, 4),HorizontalOptions = LayoutOptions.FillAndExpand,Spacing = 0,
                BackgroundColor = Color.White, Orientation = StackOrientation.Horizontal,           
                Children = {grButtons}
            };

            StackLayout stackLayout = new StackLayout {VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,BackgroundColor = Color.White, Padding = new Thickness(0, 0, 0, 0),
                Children = { lstmenu,stFooter }
            };

            // Clearing the selection on every tap keeps rows from staying highlighted; the rows'
            // own controls carry the selected state.
            lstmenu.ItemTapped += (s,e) => {
                lstmenu.SelectedItem = null;
            };

            Content = stackLayout;

            // Called last because it assigns ItemsSource on lstmenu, which must already exist.
            GenerateFilterItems();

        }

        void GenerateFilterItems(){

            // When nothing has been applied yet, every row starts selected. Once a selection has
            // been saved, rows start unselected and only rows found in appliedFilters take their
            // saved state, so a category that appeared since the last apply shows up unchecked.
            var selectByDefault = true;

            if(app.appliedFilters.Count > 0){
                selectByDefault = false;
            }

            filters.Clear();
            int inx = 0;
            // Header row for point pins; IsVisible false makes SetFlag ignore it, and its Group X1
            // never matches a slot group.
            filters.Add(new MapFilter{ Index = inx, Title = "Müşteriler",IsVisible = false, IsSelected = selectByDefault, 
                FontAtt=FontAttributes.Bold, TextColor = Agent2GO.Helpers.Color.DarkGray.ToFormsColor(),BackgroundColor = Color.Transparent,
                Group = "X1", Type = MarkerType.Event
            });
            inx++;
            // First pass: one slot-1 name row per distinct FilterName1 among POI pins whose
            // Filter1 is not empty. Name rows use Type Event, so the FindIndex check only compares
            // against other slot-1 name rows.
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                //Filters1
                if (pn.Type == MarkerType.POI && pn.Data.Filter1 != "" && filters.FindIndex(x => x.Type == MarkerType.Event && x.Group == "FN1" && x.Title == pn.Data.FilterName1) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = pn.Data.FilterName1,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.DarkGray.ToFormsColor(),BackgroundColor = Agent2GO.Helpers.Color.LightGray.ToFormsColor(),
                        Group = "FN1", Type = MarkerType.Event
                    });
                    inx++;
                }
            }
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                // Slot-1 value rows: the title is five spaces plus Filter1, and because the spaces
                // are part of the Title they also take part in de-duplication and in matching
                // against appliedFilters.
                if (pn.Type == MarkerType.POI && pn.Data.Filter1 != "" && filters.FindIndex(x => x.Type == MarkerType.Poi && x.Group == "F1" && x.Title == "     " + pn.Data.Filter1) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = "     " + pn.Data.Filter1,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.Gray.ToFormsColor(),BackgroundColor = Color.Transparent,
                        Group = "F1", Type = MarkerType.Poi
                    });
                    inx++;
                }
            }
            // The passes run slot by slot, names before values, so the list reads: all slot-1
            // names, all slot-1 values, all slot-2 names, and so on, each pass keeping pin order.
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                if (pn.Type == MarkerType.POI && pn.Data.Filter2 != "" && filters.FindIndex(x => x.Type == MarkerType.Event && x.Group == "FN2" && x.Title == pn.Data.FilterName2) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = pn.Data.FilterName2,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.DarkGray.ToFormsColor(),BackgroundColor = Agent2GO.Helpers.Color.LightGray.ToFormsColor(),
                        Group = "FN2", Type = MarkerType.Event
                    });
                    inx++;
                }
            }
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                if (pn.Type == MarkerType.POI && pn.Data.Filter2 != "" && filters.FindIndex(x => x.Type == MarkerType.Poi && x.Group == "F2" && x.Title == "     " + pn.Data.Filter2) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = "     " + pn.Data.Filter2,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.Gray.ToFormsColor(),BackgroundColor = Color.Transparent,
                        Group = "F2", Type = MarkerType.Poi
                    });
                    inx++;
                }
            }
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                if (pn.Type == MarkerType.POI && pn.Data.Filter3 != "" && filters.FindIndex(x => x.Type == MarkerType.Event && x.Group == "FN3" && x.Title == pn.Data.FilterName3) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = pn.Data.FilterName3,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.DarkGray.ToFormsColor(),BackgroundColor = Agent2GO.Helpers.Color.LightGray.ToFormsColor(),
                        Group = "FN3", Type = MarkerType.Event
                    });
                    inx++;
                }
            }
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                if (pn.Type == MarkerType.POI && pn.Data.Filter3 != "" && filters.FindIndex(x => x.Type == MarkerType.Poi && x.Group == "F3" && x.Title == "     " + pn.Data.Filter3) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = "     " + pn.Data.Filter3,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.Gray.ToFormsColor(),BackgroundColor = Color.Transparent,
                        Group = "F3", Type = MarkerType.Poi
                    });
                    inx++;
                }
            }
            // Header row for user pins; it uses Type Step so it cannot collide with the point
            // header.
            filters.Add(new MapFilter{ Index = inx, Title = "Kullanıcılar",IsVisible = false, IsSelected = selectByDefault, 
                FontAtt=FontAttributes.Bold, TextColor = Agent2GO.Helpers.Color.DarkGray.ToFormsColor(),BackgroundColor = Color.Transparent,
                Group = "X2", Type = MarkerType.Step
            });
            inx++;
            // The same six passes repeat for User pins, with name rows typed Step and value rows
            // typed User. Group strings such as FN1 and F1 recur in both sections, so Type is what
            // keeps point rows and user rows apart in every lookup.
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                //USERS

                if (pn.Type == MarkerType.User && pn.Data.Filter1 != "" && filters.FindIndex(x => x.Type == MarkerType.Step && x.Group == "FN1" && x.Title == pn.Data.FilterName1) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = pn.Data.FilterName1,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.DarkGray.ToFormsColor(),BackgroundColor = Agent2GO.Helpers.Color.LightGray.ToFormsColor(),
                        Group = "FN1", Type = MarkerType.Step
                    });
                    inx++;
                }
            }
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                if (pn.Type == MarkerType.User && pn.Data.Filter1 != "" && filters.FindIndex(x => x.Type == MarkerType.User && x.Group == "F1" && x.Title == "     " + pn.Data.Filter1) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = "     " + pn.Data.Filter1,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.Gray.ToFormsColor(),BackgroundColor = Color.Transparent,
                        Group = "F1", Type = MarkerType.User
                    });
                    inx++;
                }
            }
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                if (pn.Type == MarkerType.User && pn.Data.Filter2 != "" && filters.FindIndex(x => x.Type == MarkerType.Step && x.Group == "FN2" && x.Title == pn.Data.FilterName2) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = pn.Data.FilterName2,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.DarkGray.ToFormsColor(),BackgroundColor = Agent2GO.Helpers.Color.LightGray.ToFormsColor(),
                        Group = "FN2", Type = MarkerType.Step
                    });
                    inx++;
                }
            }
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                if (pn.Type == MarkerType.User && pn.Data.Filter2 != "" && filters.FindIndex(x => x.Type == MarkerType.User && x.Group == "F2" && x.Title == "     " + pn.Data.Filter2) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = "     " + pn.Data.Filter2,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.Gray.ToFormsColor(),BackgroundColor = Color.Transparent,
                        Group = "F2", Type = MarkerType.User
                    });
                    inx++;
                }
            }
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                if (pn.Type == MarkerType.User && pn.Data.Filter3 != "" && filters.FindIndex(x => x.Type == MarkerType.Step && x.Group == "FN3" && x.Title == pn.Data.FilterName3) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = pn.Data.FilterName3,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.DarkGray.ToFormsColor(),BackgroundColor = Agent2GO.Helpers.Color.LightGray.ToFormsColor(),
                        Group = "FN3", Type = MarkerType.Step
                    });
                    inx++;
                }
            }
            foreach(var pt in _pins){
                var pn = pt as MapPin;
                if (pn.Type == MarkerType.User && pn.Data.Filter3 != "" && filters.FindIndex(x => x.Type == MarkerType.User && x.Group == "F3" && x.Title == "     " + pn.Data.Filter3) == -1)
                {
                    filters.Add(new MapFilter
                    {
                        Index = inx,
                        Title = "     " + pn.Data.Filter3,
                        IsVisible = true, IsSelected = selectByDefault, TextColor = Agent2GO.Helpers.Color.Gray.ToFormsColor(),BackgroundColor = Color.Transparent,
                        Group = "F3", Type = MarkerType.User
                    });
                    inx++;
                }
            }

            // Restores saved choices by Type, Group and Title; rows with no saved match keep the
            // selectByDefault value set above.
            foreach(var filt in filters){
                var appliedFilter = app.appliedFilters.Find(x => x.Type == filt.Type && x.Group == filt.Group && x.Title == filt.Title);
                if(appliedFilter != null){
                    filt.IsSelected = appliedFilter.IsSelected;
                }
            }

            // Clearing ItemsSource before assigning the same list instance again makes the
            // ListView reload its rows.
            lstmenu.ItemsSource = null;
            lstmenu.ItemsSource = filters;

        }

        /// <summary>
        /// inx must be a valid position in filters. Only rows with IsVisible true act, which leaves
        /// out the two headers. Name rows typed Event cascade to Poi value rows and name rows typed
        /// Step cascade to User value rows; value rows themselves change nothing here.
        /// </summary>
        public void SetFlag(int inx, bool IsToggled){
            if(_isworking){
                return;
            }
            _isworking = true;
            if(filters[inx].IsVisible){
                if(filters[inx].Type == MarkerType.Event){
                    var gr = filters[inx].Group;
                    // The slot digit is the last character of the name row's group; for example
                    // FN2 gives the char 2 and "F" + '2' gives F2. Every value row in that slot
                    // and section then gets IsToggled, including values that came from pins with a
                    // different slot name.
                    var grp = "F" + gr[gr.Length - 1];
                    foreach(var f in filters){
                        if(f.Type == MarkerType.Poi && f.Group == grp){
                            f.IsSelected = IsToggled;
                        }
                    }    
                }else if(filters[inx].Type == MarkerType.Step){
                    var gr = filters[inx].Group;
                    var grp = "F" + gr[gr.Length - 1];
                    foreach(var f in filters){
                        if(f.Type == MarkerType.User && f.Group == grp){
                            f.IsSelected = IsToggled;
                        }
                    }    
                }
            }
            // Reset after the loop so the next toggle from the user is handled again.
            _isworking = false;

        }

    }
}
