/*
 * Shows the current user's duty cards as a scrollable list that can be re-sorted. The constructor
 * adds two toolbar buttons: one opens a point search page, the other shows an action sheet whose
 * choices call Refresh with a sort code. It then loads the list once, sorted by creation date.
 * Refresh fetches cards on a background task and sorts them, then builds the card views back on
 * the main thread. AddDuty opens the add-duty page for the selection stored in the app's
 * Properties.
 */
using System;
using Xamarin.Forms;
using Agent2GO.Templates;
using System.Collections.Generic;
using Agent2GO.Data;
using System.Linq;
using Acr.UserDialogs;
using System.Threading.Tasks;

namespace Agent2GO.Pages
{
    public class DutiesPage : Agent2GOPage
    {

        Agent2GOApp app;

        public DutiesPage()
        {

            app = Application.Current as Agent2GOApp;

            Title = "Agent2GO";
            Icon = null;

            ToolbarItems.Add(new ToolbarItem("btnadd", "ico_add.png", () =>
            {
                app.MasterPage.OpenDetailPage(new PointSearchPage(null,true));
            }));

            ToolbarItems.Add(new ToolbarItem("btnfind", "ico_order.png", () =>
            {
                // The cancel entry closes the sheet without reloading; every other entry refetches
                // the list from the service with its own sort code.
                ActionSheetConfig cfg = new ActionSheetConfig();

                cfg.SetTitle(app.language.MSG_SELORDTYPE);
                cfg.SetCancel();
                cfg.Add(app.language.MSG_CREATEDATE, () => Refresh(0));
                cfg.Add(app.language.MSG_EDATE, () => Refresh(1));
                cfg.Add(app.language.MSG_DUTYSTATE, () => Refresh(2));

                UserDialogs.Instance.ActionSheet(cfg);
            }));

            app.ActivePage = this;

            Refresh(0);

        }

        public void AddDuty()
        {
            // Does nothing when no selection is stored; otherwise sType 0 passes true and any
            // other value false, with the same sMid in both cases.
            if (app.Properties.ContainsKey("sType"))
            {
                if (Convert.ToInt32(app.Properties["sType"]) == 0)//Merch
                {
                    app.MasterPage.OpenDetailPage(new AddDutyPage(true, (int)app.Properties["sMid"], -1, null));
                }
                else
                {
                    app.MasterPage.OpenDetailPage(new AddDutyPage(false, (int)app.Properties["sMid"], -1, null));
                }
            }
        }

        public void Refresh(int orderType)
        {
            UserDialogs.Instance.ShowLoading(app.language.MSG_LOADING, MaskType.Gradient);

            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                    {
                        // Both ids must be stored in Properties as ints; a missing key or another
                        // type throws, and the outer catch reports it.
                        List<Card> dutList = Agent2GOApp.ServiceManager.GetUserDuties((int)app.Properties["cId"], (int)app.Properties["uId"]);
                        List<Card> slist = null;

                        // Code 0 puts the newest CreatedDate first, 1 the earliest DueDate first,
                        // and 2 sorts by Status ascending.
                        if (orderType == 0)
                        {
                            slist = dutList.OrderByDescending(o => o.CreatedDate).ToList();
                        }
                        else if (orderType == 1)
                        {
                            slist = dutList.OrderBy(o => o.DueDate).ToList();
                        }
                        else if (orderType == 2)
                        {
                            slist = dutList.OrderBy(o => o.Status).ToList();
                        }

                        // UI controls may only be changed on the main thread, so the page content
                        // is replaced there with a fresh card for each sorted item.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                var cardList = new StackLayout() { Spacing = 15, Padding = new Thickness(10), VerticalOptions = LayoutOptions.StartAndExpand };

                                foreach (Card card in slist)
                                {
                                    cardList.Children.Add(new CardView(card, true));
                                }

                                Content = new ScrollView { Content = new StackLayout { Children = { cardList } } };
                            }
                            catch (Exception ex)
                            {
                                ShowError(ex.Message);
                            }
                        });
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
                    ShowError(ex.Message);
                }
                // Placed after the try/catch so the loading overlay is hidden whether the load
                // succeeded, failed, or found the service unavailable.
                Device.BeginInvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.HideLoading();
                });
            });
        }



    }
}
