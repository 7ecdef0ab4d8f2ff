/*
 * Searches points and users and lets the user pick one result. A search calls the service in the
 * background, builds avatar URLs per result type, and reapplies the last chosen sort order. A tap
 * stores the choice as sType and sMid in app.Properties and pops the page. The tap then either
 * notifies the calling wall or duties page, or loads marker data and opens an info panel on the
 * map page. The toolbar's action sheet re-sorts the current results by title or by distance.
 */
using Agent2GO.Data;
using Acr.UserDialogs;
using Agent2GO.Helpers;
using Agent2GO.Templates;
using Plugin.Geolocator;
using System;
using System.Collections.Generic;
using System.Linq;
using TK.CustomMap;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Xamarin.Forms.Maps;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Agent2GO.Pages
{

    public class PointSearchPage : Agent2GOPage
    {
        Agent2GOApp app;
        ListView lstmenu;
        public int returnID;
        public MarkerType returnType;
        /// <summary>
        /// Holds the last sort order chosen so that new search results are sorted the same way; it
        /// is 2 (distance ascending) until the user picks another.
        /// </summary>
        int _lastordertype = 2;

        /// <summary>
        /// pData is not read in this constructor; pIsSelection decides what a tap on a result does.
        /// </summary>
        public PointSearchPage(ObservableCollection<TKCustomMapPin> pData,bool pIsSelection)
        {
            app = (Application.Current as Agent2GOApp);
            this.Title = "Arama";
            Icon = null;
            var edtsrc = new SearchBar
            {
                Placeholder = app.language.MSG_SEARCH,
                HorizontalOptions = LayoutOptions.Fill,
                TextColor=Color.Gray
            };

            edtsrc.SearchButtonPressed += (s, e) =>
            {
                var src = edtsrc.Text;
                // Empty or null text shows an error and makes no service call.
                if (!string.IsNullOrEmpty(src))
                {
                    UserDialogs.Instance.ShowLoading(app.language.MSG_LOADING, MaskType.Clear);
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            // The search-type argument here is 0; ChattingUsersPage passes 1.
                            var itms = Agent2GOApp.ServiceManager.GetSearchResult((int)app.Properties["cId"], (int)app.Properties["uId"], src, 0, app.Latitude, app.Longitude);
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                try
                                {
                                    // User results get an avt= avatar URL, and every other type
                                    // gets a poi= URL.
                                    foreach (MapPin c in itms)
                                    {
                                        if (c.Type == MarkerType.User)
                                            c.Avatar = string.Format("http://{0}/agent2gors/reqimg.aspx?avt={1}&cid={2}&g={3}", app.Properties["serverUrl"].ToString(), c.Id, app.Properties["cId"].ToString(), TextGenerator.RandomString(4));
                                        else
                                            c.Avatar = string.Format("http://{0}/agent2gors/reqimg.aspx?poi={1}&cid={2}&g={3}", app.Properties["serverUrl"].ToString(), c.Id, app.Properties["cId"].ToString(), TextGenerator.RandomString(4));
                                    }
                                    lstmenu.ItemsSource = itms;
                                    // Reapplies the remembered order to the fresh results.
                                    SetOrder(_lastordertype);
                                }
                                catch (Exception e2)
                                {
                                    ShowError(e2.Message);
                                }
                                // On success or on a display error, HideLoading runs in the same
                                // main-thread callback; the outer catch hides the mask when the
                                // service call itself throws.
                                UserDialogs.Instance.HideLoading();
                            });
                        }
                        catch (Exception e3)
                        {
                            UserDialogs.Instance.HideLoading();
                            ShowError(e3.Message);
                        }
                    });
                }
                else
                {
                    ShowError("Lütfen arama metni girin!");
                }
            };

            lstmenu = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(MenuItemPointSearchTemplate)),
                BackgroundColor = Color.White
            };

            // Each branch stores sType (0 for a user, 1 otherwise) and sMid before popping this
            // page, so both values are set before the page behind acts on them.
            lstmenu.ItemSelected += (sender, e) =>
            {
                // In selection mode the chosen item is handed back: MWallPage gets Refresh and
                // DutiesPage gets AddDuty, based on app.ActivePage.
                if (pIsSelection)
                {
                    app.Properties["sType"] = ((e.SelectedItem as MapPin).Type == MarkerType.User) ? 0 : 1;
                    app.Properties["sMid"] = (e.SelectedItem as MapPin).Id;
                    app.MasterPage.Detail.Navigation.PopAsync();
                    if (app.ActivePage is MWallPage)
                        (app.ActivePage as MWallPage).Refresh();
                    if (app.ActivePage is DutiesPage)
                        (app.ActivePage as DutiesPage).AddDuty();
                }
                else
                {
                    // Otherwise the choice is shown on the map. The pin's marker data is loaded
                    // synchronously, then the user or POI info panel opens.
                    if ((e.SelectedItem as MapPin).Type == MarkerType.User)
                    {
                        app.Properties["sType"] = ((e.SelectedItem as MapPin).Type == MarkerType.User)? 0:1 ;
                        app.Properties["sMid"] = (e.SelectedItem as MapPin).Id;                       
                        app.MasterPage.Detail.Navigation.PopAsync();
                        if (app.ActivePage is MapPage)
                        {
                            LoadMarkerData(e.SelectedItem as MapPin);
                            (app.ActivePage as MapPage).ShowUserPinInfoPanel(e.SelectedItem as MapPin); 
                        }                     
                    }
                    else
                    {
                        app.Properties["sType"] = ((e.SelectedItem as MapPin).Type == MarkerType.User) ? 0 : 1;
                        app.Properties["sMid"] = (e.SelectedItem as MapPin).Id;
                        app.MasterPage.Detail.Navigation.PopAsync();
                        if (app.ActivePage is MapPage)
                        {
                            LoadMarkerData(e.SelectedItem as MapPin);
                            (app.ActivePage as MapPage).ShowPoiPinInfoPanel(e.SelectedItem as MapPin);
                        }
                    }
                }              
            };
            var stk = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { 
                    edtsrc,
                    lstmenu                   
                }};
            Content = stk;

            // The action sheet options map to SetOrder codes 0 to 3; cancel leaves the order as it
            // is.
            this.ToolbarItems.Add(new ToolbarItem("btnfind", "ico_order.png", () =>
            {
                var config = new ActionSheetConfig();
                config.SetTitle("Lütfen sıralama tipi seçin.");
                config.SetCancel();
                config.Add("A->Z", () => { SetOrder(0); }, null);
                config.Add("Z->A", () => { SetOrder(1); }, null);
                config.Add("Km Artan", () => { SetOrder(2); }, null);
                config.Add("Km Azalan", () => { SetOrder(3); }, null);
                UserDialogs.Instance.ActionSheet(config);
            }, ToolbarItemOrder.Default, 0));
        }

        // Fetches the chosen pin's marker data; when the service fails, the error is shown and the pin keeps what it has.
        void LoadMarkerData(MapPin pin)
        {
            try
            {
                // The type flag here is 1 for a user and 0 otherwise, the reverse of the sType
                // value stored on selection.
                var tmpData = Agent2GOApp.ServiceManager.GetMarkerDataById((int)app.Properties["cId"], pin.Id, (pin.Type == MarkerType.User) ? 1 : 0);
                // Zero results or several results leave pin.Data unchanged.
                if (tmpData.Count == 1)
                {
                    pin.Data = tmpData[0];
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// The type is stored even when there is nothing to sort, so the next search result uses
        /// it. Any value other than 0, 1 or 2 falls through to distance descending. For example,
        /// DistanceM values 300, 50 and 1200 become 50, 300, 1200 with type 2 and 1200, 300, 50
        /// with type 3.
        /// </summary>
        private void SetOrder(int pOType)
        {
            //0 - alpabetik a-z
            //1 - alpabetik z-a
            //2 - metre artan
            //3 - metre azalan
            _lastordertype = pOType;
            try
            {
                // Sorting applies only when ItemsSource is a List<MapPin>; for anything else the
                // method returns with no change. Each sort assigns a new List<MapPin>, so later
                // reorders still match this cast.
                List<MapPin> lst= (lstmenu.ItemsSource as List<MapPin>);
                if (lst == null)
                    return;
                if (pOType== 0)
                {
                     lstmenu.ItemsSource = lst.OrderBy(o => o.Title).ToList();
                }
                else if (pOType==1)
                {
                    lstmenu.ItemsSource = lst.OrderByDescending(o => o.Title).ToList();
                }
                else if (pOType == 2)
                {
                    lstmenu.ItemsSource = lst.OrderBy(o => o.DistanceM).ToList();
                }
                else
                {
                    lstmenu.ItemsSource = lst.OrderByDescending(o => o.DistanceM).ToList();
                }
            }
            catch (Exception e)
            {
                ShowError(e.Message);
            }
        }

        /// <summary>
        /// This override does not set app.ActivePage or load anything, so the list stays as the
        /// last search left it.
        /// </summary>
        protected override void OnAppearing()
        {          
            base.OnAppearing();
        }
    }
}
