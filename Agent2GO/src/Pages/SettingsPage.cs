/*
 * Builds a settings screen from values held in the app's Properties dictionary and writes the
 * edited values back when the screen goes away. The constructor reads the user's names, a map
 * radius, a remember flag and a start-page id, then wires controls whose handlers change only the
 * controls themselves and the mypgid field. The avatar is the one exception: a new picture from
 * camera or gallery is uploaded as soon as it is chosen. Everything else waits for OnDisappearing,
 * which copies the values into Properties, hands them to a platform service, sends the names to
 * the server and refreshes the master page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using Agent2GO.Helpers;

using Agent2GO.Templates;

using Acr.UserDialogs;

using System.Net.Http;
using Plugin.Geolocator;
using System.IO;
using DLToolkit.Forms.Controls;
using Newtonsoft.Json;

using ImageCircle.Forms.Plugin.Abstractions;
using Plugin.Media;

namespace Agent2GO.Pages
{
    /// <summary>
    /// Edits live only in the controls and in mypgid between construction and OnDisappearing, so
    /// leaving the page is what commits them.
    /// </summary>
    public class SettingsPage : Agent2GOPage
    {

        /// <summary>
        /// Set once in the constructor; every language string and every Properties read or write on
        /// this page goes through it.
        /// </summary>
        Agent2GOApp app;
        Slider slider;
        /// <summary>
        /// Start-page id picked in the action sheet. The constructor replaces this -10 with the
        /// stored prm_MPG before the page is shown.
        /// </summary>
        int mypgid = -10;
        Switch chkremember;

        Entry edtname, edtsname;

        public SettingsPage()
        {
            // The as cast gives null if the running application is not an Agent2GOApp, and the
            // next line would then throw.
            app = Application.Current as Agent2GOApp;


            Title = app.language.MSG_SETNGS;
            Icon = null;

            edtname = new Entry { Placeholder = app.language.MSG_YNAME, HorizontalOptions = LayoutOptions.FillAndExpand };
            // The Properties indexer throws KeyNotFoundException for a missing key, and nothing in
            // the constructor catches it, so ufirstName and the other keys read here must already
            // be stored.
            edtname.Text = app.Properties["ufirstName"].ToString();

            edtsname = new Entry { Placeholder = app.language.MSG_YSNAME, HorizontalOptions = LayoutOptions.FillAndExpand };
            edtsname.Text = app.Properties["ulastName"].ToString();

            // Initializer assignments run in the order written, so Value is set while the slider
            // still has its default range of 0 to 1 and is clamped to that range.
            slider = new Slider
            {
                Value = (int)(app.Properties["prm_KM"]),
                Minimum = 0,
                Maximum = 100,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Setting Value again after Minimum and Maximum are in place keeps the stored
            // distance. For example, a stored 25 would otherwise show as 1.
            slider.Value = (int)(app.Properties["prm_KM"]);

            // The label shows the slider value rounded by Convert.ToInt32, which rounds halves to
            // even: 42.5 shows as 42 and 43.5 as 44.
            var lblslider = new Label { Text = app.language.MSG_PRMMAPVALUE + " (" + Convert.ToInt32(slider.Value) + " KM) ", HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = Agent2GO.Helpers.Color.Gray.ToFormsColor() };

            // Only the label follows the slider here. The value is stored in OnDisappearing.
            slider.ValueChanged += (s, e) =>
            {
                lblslider.Text = app.language.MSG_PRMMAPVALUE + " (" + Convert.ToInt32(slider.Value) + " KM)";
            };


            var btnstyle = new Style(typeof(Button))
            {
                Setters = {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = Xamarin.Forms.Color.White },
                    new Setter { Property = Button.BorderColorProperty, Value = Agent2GO.Helpers.Color.Gray.ToFormsColor() }
                }
            };

            // Unboxing needs prm_RMB to be stored as a bool, and the (int) casts below need ints.
            // Any other stored type throws InvalidCastException.
            chkremember = new Switch { HorizontalOptions = LayoutOptions.FillAndExpand, IsToggled = (bool)app.Properties["prm_RMB"] };

            mypgid = (int) app.Properties["prm_MPG"];


            var mypage = app.language.MSG_MAP;

            // Maps the stored id to the button caption. An id outside -20, -25, -30 and -40 shows
            // the map caption, but mypgid keeps that id, and it is saved unchanged unless the user
            // picks again.
            if (mypgid == -20)
            {
                mypage = app.language.MSG_WALL;
            }else if (mypgid == -25)
            {
                mypage = app.language.MSG_CHAT;
            }else if (mypgid == -30)
            {
                mypage = app.language.MSG_DUTY ;
            }else if (mypgid == -40)
            {
                mypage = app.language.MSG_VSTST;
            }

            var btnmypage = new Agent2GOButton { Style = btnstyle ,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 11,
                TextColor = Agent2GO.Helpers.Color.Blue.ToFormsColor(),
                Text = mypage
            };

            // Opens a chooser listing the five start pages. A choice updates only mypgid and the
            // caption.
            btnmypage.Clicked += (s, e) =>
            {
                var ac = new ActionSheetConfig();
                ac.SetTitle(app.language.MSG_SLC);
                ac.SetCancel(null, null, null);
                // Each action sets the id and the caption together, so the button always names the
                // id that OnDisappearing will save.
                ac.Add(app.language.MSG_MAP, () => {
                    mypgid = -10;
                    btnmypage.Text = app.language.MSG_MAP;
                    }, null);
                ac.Add(app.language.MSG_WALL, () => {
                    mypgid = -20;
                    btnmypage.Text = app.language.MSG_WALL;
                }, null);

                ac.Add(app.language.MSG_CHAT, () => {
                    mypgid = -25;
                    btnmypage.Text = app.language.MSG_CHAT;
                    }, null);

                    ac.Add(app.language.MSG_DUTY, () => {
                    mypgid = -30;
                    btnmypage.Text = app.language.MSG_DUTY;
                    }, null);

                ac.Add(app.language.MSG_VSTST, () => {
                    mypgid = -40;
                    btnmypage.Text = app.language.MSG_VSTST;
                }, null);
                UserDialogs.Instance.ActionSheet(ac);
            };

            var btnEditAvatar = new Agent2GOButton
            {
                FontSize = 10,
                TextColor = Agent2GO.Helpers.Color.Blue.ToFormsColor(),
                BackgroundColor = Xamarin.Forms.Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 30,
                Text = app.language.BTN_EDIT
            };



            // The avatar URL is built from serverUrl, uId and cId. The random four-character g
            // value makes each URL different, so Xamarin.Forms treats it as a new image instead of
            // reusing an earlier download.
            CircleImage img = new CircleImage
            {
                BorderColor = Xamarin.Forms.Color.White,
                FillColor = Xamarin.Forms.Color.Transparent,
                BorderThickness = 1,                
                HeightRequest = 72,
                WidthRequest = 72,
                Source = ("http://" + app.Properties["serverUrl"].ToString() + "/agent2gors/reqimg.aspx?avt=" + (int)app.Properties["uId"] + "&cid=" + (int)app.Properties["cId"] + "&g=" + TextGenerator.RandomString(4))
            };

            // Offers camera or gallery as the source. Unlike the other settings, the chosen
            // picture is uploaded immediately and is not saved in OnDisappearing.
            btnEditAvatar.Clicked += (s, e) =>
            {
                var ac = new ActionSheetConfig();
                ac.SetTitle(app.language.MSG_SLC);
                ac.SetCancel(null, null, null);
                ac.Add("Kamera", async () =>
                {
                    try
                    {
                        // The media plugin is initialised before its camera flags are read,
                        // because the availability checks depend on it.
                        await CrossMedia.Current.Initialize();

                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        {
                            await DisplayAlert("No Camera", ":( No camera available.", "OK");
                            return;
                        }

                        // A new GUID file name gives each capture its own file in the Sample
                        // directory.
                        var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        {
                            Directory = "Sample",
                            Name = Guid.NewGuid().ToString() + ".jpg"
                        });

                        // The plugin returns null when the user cancels the camera, which ends the
                        // action without an upload.
                        if (file == null)
                            return;

                        byte[] imageByteArray = null;
                        
                        // The whole photo is copied into memory so it can be sent as one byte
                        // array.
                        using (var photoStream = file.GetStream())
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            photoStream.CopyTo(memoryStream);
                            file.Dispose();

                            imageByteArray = memoryStream.ToArray();
                        }
                        file.Dispose();

                        if (imageByteArray != null)
                        {
                            // The upload runs first. The image source is then rebuilt with a fresh
                            // random suffix so the circle image loads the new picture.
                            Agent2GOApp.ServiceManager.SetUserAvatar((int)app.Properties["cId"], (int)app.Properties["uId"], imageByteArray);

                            img.Source = ("http://" + app.Properties["serverUrl"].ToString() + "/agent2gors/reqimg.aspx?avt=" + (int)app.Properties["uId"] + "&cid=" + (int)app.Properties["cId"] + "&g=" + TextGenerator.RandomString(4));

                        }

                    }
                    catch (Exception ex)
                    {
                        // Any failure in this action, including the upload, is shown as an alert
                        // with the exception message.
                        await DisplayAlert(app.language.MSG_INFO , ex.Message, null);
                    }
                }, null);
                ac.Add("Galeri", async () =>
                {
                    try
                    {

                        // When picking is not supported, this branch returns without any message.
                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            return;
                        }
                        var file = await CrossMedia.Current.PickPhotoAsync();

                        // A null file, for example when nothing is picked, ends the action before
                        // any upload.
                        if (file == null)
                            return;


                        byte[] imageByteArray = null;
                        
                        using (var photoStream = file.GetStream())
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            photoStream.CopyTo(memoryStream);
                            file.Dispose();

                            imageByteArray = memoryStream.ToArray();
                        }
                        file.Dispose();

                        if (imageByteArray != null)
                        {
                            // Uses the same upload and refresh steps as the camera branch.
                            Agent2GOApp.ServiceManager.SetUserAvatar((int)app.Properties["cId"], (int)app.Properties["uId"], imageByteArray);

                            img.Source = ("http://" + app.Properties["serverUrl"].ToString() + "/agent2gors/reqimg.aspx?avt=" + (int)app.Properties["uId"] + "&cid=" + (int)app.Properties["cId"] + "&g=" + TextGenerator.RandomString(4));

                        }

                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert(app.language.MSG_INFO, ex.Message, null);
                    }
                }, null);
                UserDialogs.Instance.ActionSheet(ac);
            };

            // The scroll view holds five rows: avatar with caption, first and last name, radius
            // slider, remember switch, and start-page button.
            var mainscroll = new ScrollView { BackgroundColor = Xamarin.Forms.Color.White, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

            mainscroll.Content = new StackLayout
            {
                BackgroundColor = Xamarin.Forms.Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new StackLayout
                    {
                        Padding= new Thickness(10,10,10,10), HorizontalOptions = LayoutOptions.FillAndExpand,BackgroundColor = Xamarin.Forms.Color.White, Orientation = StackOrientation.Horizontal,
                        Children =
                        {

                            new StackLayout{ HorizontalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Vertical, Spacing = 0, Children = { img, btnEditAvatar } },


                            new Label { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.FillAndExpand, Text = app.language.MSG_SETLBL1, TextColor = Agent2GO.Helpers.Color.Gray.ToFormsColor() },

                        }
                    },

                    new StackLayout
                    {
                         Padding= new Thickness(10,10,10,10), HorizontalOptions = LayoutOptions.FillAndExpand,BackgroundColor = Xamarin.Forms.Color.White, Orientation = StackOrientation.Horizontal,
                         Children = { edtname, edtsname }
                    },

                     new StackLayout
                    {
                         Padding= new Thickness(10,10,10,10), HorizontalOptions = LayoutOptions.FillAndExpand,BackgroundColor = Xamarin.Forms.Color.White, Orientation = StackOrientation.Vertical,
                         Children = 
                         {
                                     lblslider
                                    ,new StackLayout{ Padding = new Thickness(20,0,0,10), HorizontalOptions = LayoutOptions.FillAndExpand,BackgroundColor = Xamarin.Forms.Color.White, Orientation = StackOrientation.Horizontal,
                                        Children = { slider }
                                    }
                         }
                    },

                    new StackLayout
                    {
                         Padding= new Thickness(10,10,10,10), HorizontalOptions = LayoutOptions.FillAndExpand,BackgroundColor = Xamarin.Forms.Color.White, Orientation = StackOrientation.Vertical,
                         Children = 
                         {
                                    new Label { HorizontalOptions = LayoutOptions.FillAndExpand,  Text = app.language.MSG_PRMREMEMBER, TextColor = Agent2GO.Helpers.Color.Gray.ToFormsColor() }
                                    ,new StackLayout{ Padding = new Thickness(20,0,0,10), HorizontalOptions = LayoutOptions.FillAndExpand,BackgroundColor = Xamarin.Forms.Color.White, Orientation = StackOrientation.Horizontal,
                                        Children = { chkremember }
                                    }
                         }
                    }


                    ,
                     new StackLayout
                    {
                         Padding= new Thickness(10,10,10,10), HorizontalOptions = LayoutOptions.FillAndExpand,BackgroundColor = Xamarin.Forms.Color.White, Orientation = StackOrientation.Vertical,
                         Children = 
                         {
                                    new Label { HorizontalOptions = LayoutOptions.FillAndExpand,  Text = app.language.MSG_MYPAGE, TextColor = Agent2GO.Helpers.Color.Gray.ToFormsColor() }
                                    ,new StackLayout{ Padding = new Thickness(20,0,0,10), HorizontalOptions = LayoutOptions.FillAndExpand,BackgroundColor = Xamarin.Forms.Color.White, Orientation = StackOrientation.Horizontal,
                                        Children = { btnmypage }
                                    }
                         }
                    }

                }
            };

            // The scroll view becomes the page content, so every row scrolls together on small
            // screens.
            Content = mainscroll;
        }

        /// <summary>
        /// Commits the page's edits whenever the page leaves the screen. An exception in any step
        /// skips the steps after it, base.OnDisappearing included, and is reported through
        /// ShowError.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                // Properties are updated first, so the in-memory values change even if a later
                // platform or server call fails. The same rounding as the label applies here.
                app.Properties["prm_KM"] = Convert.ToInt32(slider.Value);
                app.Properties["prm_RMB"] = chkremember.IsToggled;
                app.Properties["prm_MPG"] = mypgid;
                
                // Uses the platform implementation registered with DependencyService to store the
                // three parameters outside Properties.
                DependencyService.Get<IParameterSaveAndLoad>().SaveUserParameters(Convert.ToInt32(slider.Value), chkremember.IsToggled, mypgid);

                // The name fields are sent to the server as they stand, even if they were not
                // changed.
                Agent2GOApp.ServiceManager.SetUserInfo((int)app.Properties["cId"], (int)app.Properties["uId"], edtname.Text, edtsname.Text);

                // Runs after the saves so that the master page refreshes once the new values are
                // stored.
                app.MasterPage.RefreshPage();



                base.OnDisappearing();

            }
            catch (Exception ex)
            {
                // The error message is shown, and the values already written to Properties stay in
                // place.
                ShowError(ex.Message);
            }
        }
    }
}
