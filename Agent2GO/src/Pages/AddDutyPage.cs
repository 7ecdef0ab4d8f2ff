/*
 * A Xamarin.Forms page for creating or editing a duty record, in one of two modes chosen by the
 * constructor flag: from a merch user's side or from a point-of-interest side. The constructor
 * builds the controls and fills the person or store pickers from ServiceManager. When editing, it
 * also prefills the form from an existing DutyData. The send button checks the input, then works
 * out merchid, poiid, ispublic and ismerch from the mode and the picker choices. It calls AddDuty
 * on a background task and hands UI work back to the main thread. DeletePic clears the photo
 * preview and the bytes that would be sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Agent2GO.Data;
using Agent2GO.Templates;
using Xamarin.Forms;

namespace Agent2GO.Pages
{
    public class AddDutyPage : Agent2GOPage
    {
        /// <summary>
        /// Set from Application.Current by a cast; if the running application is not an
        /// Agent2GOApp, this is null and the Title line below throws.
        /// </summary>
        private Agent2GOApp app;
        private Image image;
        /// <summary>
        /// Raw photo bytes. In this code they are set only from an existing record's PhotoData.
        /// They are sent with AddDuty, opened full screen when the preview is tapped, and cleared
        /// by DeletePic.
        /// </summary>
        private byte[] imgdata;
        /// <summary>
        /// Starts as the constructor flag. In point-of-interest mode the send handler sets it to
        /// true when a person is picked, and the value is passed to AddDuty.
        /// </summary>
        private bool ismerch;
        /// <summary>
        /// Set to true only in merch mode when no store is chosen at send time.
        /// </summary>
        private bool ispublic;
        /// <summary>
        /// -1 means a new duty; any other value is the id of the record passed to AddDuty.
        /// </summary>
        private int id = -1;
        /// <summary>
        /// merchid and poiid stay -1 unless the send handler assigns them.
        /// </summary>
        private int merchid = -1;
        private int poiid = -1;
        /// <summary>
        /// pRecId is the merch user's id when pIsMerch is true, and the point of interest's id
        /// otherwise. pId and data are used only for editing.
        /// </summary>
        public AddDutyPage(bool pIsMerch, int pRecId, int pId = -1, DutyData data = null)
        {

            app = Application.Current as Agent2GOApp;
            Title = app.language.MSG_DUTYCARD;
            Icon = null;
            ismerch = pIsMerch;
            id = pId;
            var merchlist = new List<User>();
            var magazalist = new List<Poi>();
            var edtdesc = new Entry
            {
                HorizontalOptions = LayoutOptions.Fill,
                TextColor = Color.Black
            };
            var edtnot = new Editor() { HorizontalOptions = LayoutOptions.Fill, TextColor = Color.Black };
            var edtsdate = new DatePicker
            {
                HorizontalOptions = LayoutOptions.Fill,
                TextColor = Color.Black
            };
            var edtedate = new DatePicker
            {
                HorizontalOptions = LayoutOptions.Fill,
                TextColor = Color.Black
            };
            // The send handler reads position 1 of this picker as the store duty type and position
            // 0 as the general type.
            var dutytype = new Picker { HorizontalOptions = LayoutOptions.Fill, TextColor = Color.Black };
            dutytype.Items.Add("Genel");
            dutytype.Items.Add("Mağaza");
            var dutyperlbl = new Label { Text = app.language.MSG_PER };
            var dutyper = new Picker { HorizontalOptions = LayoutOptions.Fill, TextColor = Color.Black };
            var dutypoilbl = new Label { Text = app.language.MSG_POI };
            var dutypoi = new Picker { HorizontalOptions = LayoutOptions.Fill, TextColor = Color.Black };
            var chkphoto = new Switch { HorizontalOptions = LayoutOptions.Start };
            var chkzorunlu = new Switch { HorizontalOptions = LayoutOptions.Start };
            // Choosing position 1 shows the store picker and loads its items. Any other choice
            // hides the picker and clears its items, so choosing position 1 again does not append
            // the list a second time.
            dutytype.SelectedIndexChanged += (sender,args) =>
            {
                if (dutytype.SelectedIndex == 1)
                {
                    dutypoi.IsVisible = true;
                    dutypoilbl.IsVisible = true;
                    try
                    {
                        // If the service is unavailable, the store picker stays empty and visible.
                        // Send then stops at the MSG_PLSFILLPOI check, because no store can be
                        // selected.
                        if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                        {
                            // The list is replaced on each load, and at send time it is indexed by
                            // the store picker's selected position. The int cast on
                            // Properties["cId"] throws if the key is missing or holds another
                            // type; the catch below shows that error.
                            magazalist = Agent2GOApp.ServiceManager.GetMerchRouteCustomers((int)app.Properties["cId"], pRecId);
                            foreach (var poi in magazalist)
                            {
                                if (poi.Name != null)
                                {
                                    dutypoi.Items.Add(poi.Name);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowError(ex.Message);
                    }
                }
                else
                {
                    dutypoi.IsVisible = false;
                    dutypoilbl.IsVisible = false;
                    dutypoi.Items.Clear();
                }
            };
            // Point-of-interest mode: the type is fixed to store. Changing SelectedIndex from -1
            // raises the handler above, which shows and fills the store picker. The next two lines
            // hide it again, so in this mode the store check in send is skipped.
            if (!ismerch)
            {
                dutytype.SelectedIndex = 1;
                dutytype.IsEnabled = false;
                dutypoi.IsVisible = false;
                dutypoilbl.IsVisible = false;
                try
                {
                    if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                    {
                        // Loads the users on this point of interest's route; the send handler
                        // indexes merchlist by the person picker's selected position.
                        merchlist = Agent2GOApp.ServiceManager.GetPoiRouteMerchs((int)app.Properties["cId"], pRecId);
                        foreach (var user in merchlist)
                        {
                            if (user.FistName != null)
                            {
                                dutyper.Items.Add(user.FistName);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowError(ex.Message);
                }

            }
            else
            {
                // Merch mode: moving from -1 to 0 runs the handler's else branch, which hides and
                // clears the store picker. The person picker is hidden because the merch user is
                // already known from pRecId.
                dutytype.SelectedIndex = 0;
                dutyper.IsVisible = false;
                dutyperlbl.IsVisible = false;
                dutypoi.IsVisible = false;
                dutypoilbl.IsVisible = false;
            }
            // Device.OnPlatform(42,52,0) gives a button height of 42 on iOS, 52 on Android and 0
            // on Windows Phone.
            var btnstylesend = new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter {Property = VisualElement.BackgroundColorProperty, Value = Helpers.Color.Blue.ToFormsColor ()},
                    new Setter {Property = Button.TextColorProperty, Value = Color.White},
                    new Setter {Property = Button.BorderRadiusProperty, Value = 6},
                    new Setter{ Property = VisualElement.HeightRequestProperty, Value = Device.OnPlatform(42,52,0)}
                }
            };
            var setterwidth = new Setter { Property = VisualElement.WidthRequestProperty };
            // The width value of 80 is assigned only on iOS.
            Device.OnPlatform(iOS: () => { setterwidth.Value = 80; });
            btnstylesend.Setters.Add(setterwidth);
            var btnsend = new Agent2GOButton
            {
                Style = btnstylesend,
                Text = app.language.BTN_SEND,
                HorizontalOptions = LayoutOptions.Center
            };
            // The checks run in order and stop at the first failure. For example, a start of today
            // with an end of today fails the end-date check, while a start of today with an end of
            // tomorrow passes.
            btnsend.Clicked += (s, e) =>
            {
                var desc = edtdesc.Text;
                var msg = edtnot.Text;
                var sd = edtsdate.Date;
                var ed = edtedate.Date;
                // Only the date parts are compared, so a start date of today is accepted whatever
                // the time of day.
                if (sd.Date < DateTime.Today)
                {
                    ShowError(app.language.MSG_DATEBIGGER);
                    return;
                }
                if (ed.Date <= sd.Date)
                {
                    ShowError(app.language.MSG_EDATEBIGGER);
                    return;
                }
                // Both the description and the note must be non-empty.
                if (string.IsNullOrEmpty(desc) || string.IsNullOrEmpty(msg))
                {
                    ShowError(app.language.MSG_PLSFILLDATE);
                    return;
                }
                // A store is required only while the store picker is visible, which in the flow
                // above means merch mode with the store type chosen.
                if (dutypoi.IsVisible && dutypoi.SelectedIndex == -1)
                {
                    ShowError(app.language.MSG_PLSFILLPOI);
                    return;
                }
                // The loading overlay is shown here, and each branch of the background task hides
                // it again.
                UserDialogs.Instance.ShowLoading(app.language.MSG_LOADING, MaskType.Black);
                var isphoto = chkphoto.IsToggled;
                var ismandatory = chkzorunlu.IsToggled;
                
                // Merch mode: the merch user is the record itself. A chosen store sets poiid;
                // without one the duty is marked public and poiid stays -1.
                if (pIsMerch)
                {
                    merchid = pRecId;
                    if (dutytype.SelectedIndex == 1 && dutypoi.SelectedIndex != -1)
                    {
                        poiid = magazalist[dutypoi.SelectedIndex].Id;
                    }
                    else
                    {
                        ispublic = true;
                    }
                }
                else
                {
                    // Point-of-interest mode: the store is the record itself. Picking a person
                    // sets merchid and turns ismerch on; otherwise merchid stays -1.
                    poiid = pRecId;
                    if (dutyper.SelectedIndex > -1)
                    {
                        ismerch = true;
                        merchid = merchlist[dutyper.SelectedIndex].Id;
                    }
                }
                
                // AddDuty runs off the UI thread. Controls and dialogs are touched only inside
                // BeginInvokeOnMainThread blocks; the validated values were copied to locals
                // before this point.
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                        {
                            Agent2GOApp.ServiceManager.AddDuty((int)app.Properties["cId"],
                                (int)app.Properties["uId"], id, desc, msg,
                                sd, ed, ispublic, isphoto, ismerch, ismandatory,merchid, poiid, imgdata);
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                UserDialogs.Instance.HideLoading();
                                try
                                {
                                    ShowInfo(app.language.MSG_DUTYOK);
                                    // Closes this page, then reloads the duty list if a DutiesPage
                                    // is the active page, so the new or changed record appears.
                                    app.MasterPage.Detail.Navigation.PopAsync();
                                    if (app.ActivePage is DutiesPage)
                                    {
                                        (app.ActivePage as DutiesPage).Refresh(0);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Reached only after AddDuty has returned, so the message
                                    // reports that the record was saved even though closing or
                                    // refreshing failed.
                                    ShowError("Görev kaydedildi! Ancak pencere kapatılamadı! " + ex.Message);
                                }
                            });
                        }
                        else
                        {
                            // When the service is unavailable, the overlay is hidden with no
                            // message and the page stays open with its input intact.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                UserDialogs.Instance.HideLoading();
                            });
                        }

                    }
                    catch (Exception ex)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            UserDialogs.Instance.HideLoading();
                        });
                        // The error text is MSG_DUTYRECERR followed by the exception message.
                        ShowError(app.language.MSG_DUTYRECERR + ex.Message);
                    }
                });
            };
            // The photo preview. Tapping it opens a full-screen page only when bytes are present,
            // and that page receives both the bytes and this page.
            image = new Image() { WidthRequest = 250, HeightRequest = 120 };
            var gr = new TapGestureRecognizer();
            gr.Tapped += (s, e) =>
            {
                if (imgdata != null)
                {
                    app.MasterPage.OpenDetailPage(new ImageFullPage(imgdata, this));
                }

            };
            image.GestureRecognizers.Add(gr);
            // Edit mode restores the description, note, dates, photo switch and photo. The
            // mandatory switch and the pickers keep the values set above.
            if (pId != -1)
            {
                if (data != null)
                {
                    edtdesc.Text = data.Description;
                    edtnot.Text = data.MsgNote;
                    edtsdate.Date = data.StartDate;
                    edtedate.Date = data.EndDate;
                    chkphoto.IsToggled = data.IsPhoto;
                    if (data.PhotoData != null)
                    {
                        imgdata = data.PhotoData;
                        // The stream factory creates a new MemoryStream over the bytes each time
                        // it is called, so the image can be loaded again from the same array.
                        image.Source = ImageSource.FromStream(() => new MemoryStream(data.PhotoData));
                    }
                }
            }
            // Each field is placed in a horizontal row with its label. The person and store rows
            // hold the label controls that the code above shows and hides.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(5,10,5,0),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Children =
                    {
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Fill,
                            Children =
                            {
                                new Label {Text = app.language.MSG_DESCR},
                                edtdesc
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Fill,
                            Children =
                            {
                                new Label {Text = app.language.MSG_NOTE},
                                edtnot
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Fill,
                            Children =
                            {
                                new Label {Text =app.language.MSG_SDATE	},
                                edtsdate
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Fill,
                            Children =
                            {
                                new Label {Text =app.language.MSG_EDATE	},
                                edtedate
                            }
                        },
                        new StackLayout()
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Fill,
                            Children =
                            {
                                new Label {Text =app.language.MSG_DUTYTYPE},
                                dutytype
                            }
                        },
                        new StackLayout()
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Fill,
                            Children =
                            {
                                dutyperlbl,
                                dutyper
                            }
                        },
                        new StackLayout()
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Fill,
                            Children = {
                                        dutypoilbl,
                                dutypoi
                            }
                        },
                        new StackLayout()
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Fill,
                            Children =
                            {
                                new Label {Text = app.language.MSG_TAKEPHOTO},
                                chkphoto
                            }
                        },
                        new StackLayout()
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Fill,
                            Children =
                            {
                                new Label {Text = app.language.MSG_ISMANDATORY},
                                chkzorunlu
                            }
                        },
                        new StackLayout
                        {
                            Spacing = 2,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Orientation = StackOrientation.Vertical,
                            Children =
                            {
                                image
                            }
                        },
                        new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.Fill,
                            Children =
                            {
                                btnsend
                            }
                        }
                    }
                }
            };
        }


        /// <summary>
        /// Clears the preview and the stored bytes, so a later send passes null image data to
        /// AddDuty.
        /// </summary>
        public void DeletePic()
        {
            image.Source = null;
            imgdata = null;
        }
    }
}
