/*
 * Lists the people the user can chat with, lists earlier conversations, and shows one
 * conversation. ChattingPage is a tab host holding the people tab and the conversation-summary
 * tab. A tap in either tab opens a ChattingConvPage for that person's id through app.MasterPage.
 * Each page reads cId, uId and serverUrl from app.Properties and registers itself as
 * app.ActivePage when it appears. Service calls run on a background task, and the ListView is
 * updated on the main thread. Notifications reach the pages through OnNotification overrides.
 */
using Agent2GO.Data;
using Agent2GO.Templates;
using Plugin.Geolocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Agent2GO.Helpers;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Acr.UserDialogs;
using System.Threading.Tasks;
using TK.CustomMap;
using Xamarin.Forms.Maps;
using System.Net.Http;

namespace Agent2GO.Pages
{
    /// <summary>
    /// Tab host for chatting; the people list is added before the conversation list, so it is the
    /// first tab.
    /// </summary>
    public class ChattingPage : TabbedPage
    {
        Agent2GOApp app;

        public ChattingPage(Agent2GOApp pApp)
        {
            this.app = pApp;
            Title = "Agent2GO";
            Icon = null;

            Children.Add(new ChattingUsersPage(app));
            Children.Add(new ChattingMsgPage(app));
        }
    }

    /// <summary>
    /// Searchable list of people; results reload when the search button is pressed and on every
    /// appearance, and a tap opens a conversation with that person.
    /// </summary>
    public class ChattingUsersPage : Agent2GOPage
    {
        Agent2GOApp app;
        SearchBar edtsrc;
        ListView lstmenu;
        public ChattingUsersPage(Agent2GOApp pApp)
        {
            app = pApp;
            this.Title = app.language.MSG_PERSONS;
            Icon = null;
            edtsrc = new SearchBar
            {
                Placeholder = app.language.MSG_SEARCH,
                HorizontalOptions = LayoutOptions.Fill,
                TextColor = Color.Gray
            };

            // Only the search button triggers a reload; typing alone does not.
            edtsrc.SearchButtonPressed += (s, e) =>
            {
                FillList();
               
            };
            lstmenu = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(MenuItemPointSearchTemplate)),
                BackgroundColor = Color.White
            };
            lstmenu.ItemSelected += Lstmenu_ItemSelected;
            var stk = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { 
                    edtsrc,
                    lstmenu                   
                }
            };

            Content = stk;
        }

        private void Lstmenu_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The selected item is taken as a MapPin; its Id becomes the conversation partner and
            // its Title becomes the conversation page title.
            app.MasterPage.OpenDetailPage(new ChattingConvPage(app, (e.SelectedItem as MapPin).Id, (e.SelectedItem as MapPin).Title));
        }

        /// <summary>
        /// Queries the service off the UI thread, then sets avatar URLs and fills the list on the
        /// main thread. There is no empty-text check, so a reload on appearing searches with
        /// whatever the bar holds, including nothing. HideLoading is queued after the list update,
        /// so the loading mask stays up until the list is set, and it is also reached when the
        /// service call throws.
        /// </summary>
        private void FillList()
        {
            // The text is captured on the UI thread before the background task starts.
            string src = edtsrc.Text;
            UserDialogs.Instance.ShowLoading(app.language.MSG_LOADING, MaskType.Clear);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The search-type argument here is 1; PointSearchPage passes 0 for its point
                    // search.
                    var itms = Agent2GOApp.ServiceManager.GetSearchResult((int)app.Properties["cId"], (int)app.Properties["uId"], src, 1, app.Latitude, app.Longitude);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            foreach (MapPin pin in itms)
                            {
                                // The avatar URL is built from serverUrl, the pin Id as avt, cId,
                                // and a four-character value from TextGenerator.RandomString as g.
                                pin.Avatar = string.Format("http://{0}/agent2gors/reqimg.aspx?avt={1}&cid={2}&g={3}", app.Properties["serverUrl"].ToString(), pin.Id, app.Properties["cId"].ToString(), TextGenerator.RandomString(4));
                            }
                            lstmenu.ItemsSource = itms;
                        }
                        catch (Exception ex)
                        {
                            ShowError(ex.Message);
                        }
                    });
                }
                catch (Exception ex)
                {
                    ShowError(ex.Message);
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.HideLoading();
                });
            });
        }

        /// <summary>
        /// Runs on every appearance, not only the first, so the list is refetched each time the tab
        /// is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            app.ActivePage = this;
            FillList();
            base.OnAppearing();
        }
    }

    /// <summary>
    /// List of conversation summaries; it reloads on appearing and on each type-0 notification, and
    /// a tap opens that conversation.
    /// </summary>
    public class ChattingMsgPage : Agent2GOPage
    {
        Agent2GOApp app;
        ListView lstmenu;
        public ChattingMsgPage(Agent2GOApp pApp)
        {
            app = pApp;
            this.Title = app.language.MSG_CHAT;
            Icon = null;


            lstmenu = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(MenuItemChatTemplate)),
                BackgroundColor = Color.White
            };
            lstmenu.ItemSelected += Lstmenu_ItemSelected;
            var stk = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                    lstmenu
                }
            };

            Content = stk;


        }

        private void Lstmenu_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The conversation title comes from the item's Description rather than from a Title
            // field.
            app.MasterPage.OpenDetailPage(new ChattingConvPage(app, (e.SelectedItem as ChatConvUser).Id, (e.SelectedItem as ChatConvUser).Description));
        }

        private void FillList()
        {
            UserDialogs.Instance.ShowLoading(app.language.MSG_LOADING, MaskType.Clear);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The summary is fetched with cId and uId only, without search text or
                    // location.
                    var itms = Agent2GOApp.ServiceManager.GetChatUsersHistorySum((int)app.Properties["cId"], (int)app.Properties["uId"]);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        lstmenu.ItemsSource = itms;
                    });
                }
                catch (Exception ex)
                {
                    ShowError(ex.Message);
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.HideLoading();
                });
            });
        }

        protected override void OnAppearing()
        {
            app.ActivePage = this;
            FillList();           
            base.OnAppearing();
        }

        /// <summary>
        /// The base handler runs for every notification. Only type 0 also reloads the summary,
        /// which shows the loading mask each time.
        /// </summary>
        public override void OnNotification(MsgConv r)
        {
            base.OnNotification(r);
            if (r.Typ == 0)
                FillList();
        }
    }

    public class ChattingSetPage : ContentPage
    {
        Agent2GOApp app;
        ListView lstmenu;
        public ChattingSetPage(Agent2GOApp pApp)
        {
            app = pApp;
            this.Title = "Ayarlar";
            Icon = null;

        }        
    }

    /// <summary>
    /// One conversation with the person whose id is kept in mid. The history is reloaded whenever
    /// the page appears and after each sent message. Incoming messages from that person are
    /// appended in place.
    /// </summary>
    public class ChattingConvPage : Agent2GOPage
    {
        Agent2GOApp app;
        ListView lstmenu;
        int mid;
        public ChattingConvPage(Agent2GOApp pApp, int pMid, string pName)
        {
            app = pApp;
            mid = pMid;
            this.Title = pName;
            Icon = null;

            // The image and the stack are both added to the grid without a row or column, so they
            // share one cell. The image, added first, is drawn beneath the transparent list and
            // the entry.
            var grd = new Grid
            {
                Padding =new Thickness(0,0,0,0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var image = new Image
            {
                Source = ImageSource.FromFile("chat_background.jpg"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Aspect = Aspect.AspectFill
            };

            lstmenu = new ListView
            {
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(typeof(MenuItemChatConvTemplate)),
                BackgroundColor = Color.Transparent
            };
            grd.Children.Add(image);
            var edtmsg = new Entry
            { 
                Placeholder = "Mesaj yazın.",
                HorizontalOptions = LayoutOptions.Fill
            };
            // Pressing Enter sends the text to mid, clears the entry and reloads the whole
            // history; the sent message is not appended locally.
            edtmsg.Completed += (s, e) =>
            {
                Agent2GOApp.ServiceManager.SendMessage((int)app.Properties["cId"], (int)app.Properties["uId"],edtmsg.Text, mid);
                edtmsg.Text = null;
                Refresh();
            };
            Frame fr = new Frame
            {
                HasShadow = true,
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 0),
                Margin = new Thickness(10, 5, 10, 5),
                Content = edtmsg
            };
            StackLayout stk = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Children={
                    lstmenu,
                    fr
                }
            };
            grd.Children.Add(stk);

            // Opens a staff card built from the constructor's id and name; the distance is not
            // known here, so DistanceStr is set to "--".
            this.ToolbarItems.Add(new ToolbarItem("btncard", "ico_ucard.png", () =>
            {
                var staffPin = new MapPin
                {
                    Title = pName,
                    Id = pMid,
                    DistanceStr = "--",
                    Avatar = string.Format("http://{0}/agent2gors/reqimg.aspx?avt={1}&cid={2}&g={3}", app.Properties["serverUrl"].ToString(), pMid, app.Properties["cId"].ToString(), TextGenerator.RandomString(4)),                
                };
                app.MasterPage.OpenDetailPage(new StaffCardPage(staffPin));
            }, ToolbarItemOrder.Default, 0));
            Content = grd;
        }

        /// <summary>
        /// Reloads the full history for mid in the background. On the main thread it wraps the
        /// result in an ObservableCollection so OnNotification can append to it. It then scrolls to
        /// the last message without animation; an empty history skips the scroll.
        /// </summary>
        void Refresh()
        {

            Task.Factory.StartNew(() =>
            {
                try
                {
                    var itms = Agent2GOApp.ServiceManager.GetChatUsersHistory((int)app.Properties["cId"],(int)app.Properties["uId"], mid);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            lstmenu.ItemsSource = new ObservableCollection<MsgConv>(itms);
                            var lastItem = (lstmenu.ItemsSource).Cast<Object>().LastOrDefault();
                            if (lastItem != null)
                            {
                                lstmenu.ScrollTo(lastItem, ScrollToPosition.MakeVisible, false);
                            }
                        }
                        catch (Exception ex)
                        {
                            ShowError(ex.Message);
                        }
                    });
                }
                catch (Exception ex)
                {
                    ShowError(ex.Message);
                }
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Only type-0 notifications are handled. One whose WhomId equals mid is appended in place,
        /// other type-0 notifications go to the base handler, and non-zero types get no handling in
        /// this override.
        /// </summary>
        public override void OnNotification(MsgConv r)
        {
            if (r.Typ == 0)
            {
                if (r.WhomId == mid)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The new MsgConv copies only Color, HO, Msg, Time and Typ. If Refresh has
                        // not yet set an ObservableCollection, the null-conditional skips the add,
                        // but ScrollTo still runs with the message.
                        var message = new MsgConv
                        {
                            Color = r.Color,
                            HO = r.HO,
                            Msg = r.Msg,
                            Time = r.Time,
                            Typ = r.Typ
                        };
                        (lstmenu.ItemsSource as ObservableCollection<MsgConv>)?.Add(message);
                        lstmenu.ScrollTo(message, ScrollToPosition.MakeVisible, false);
                    });
                }
                else
                {
                    base.OnNotification(r);
                }
            }
        }

        /// <summary>
        /// Registers as ActivePage and then reloads the history each time the page appears.
        /// </summary>
        protected override void OnAppearing()
        {
            app.ActivePage = this;
            Refresh();
            base.OnAppearing();
        }
    }
}
