/*
 * Builds the sign-in screen, fills it from values saved through IParameterSaveAndLoad, and can
 * sign in by itself when a saved password exists and the remember setting allows it. Signing in
 * checks the inputs and points ServiceManager at the server text. The service calls then run on a
 * background task, and each UI update goes back to the main thread. On success the user's details
 * go into app.Properties, the credentials and Azure tags are saved, and MasterAppPage replaces the
 * main page. Each failure path stops the indicator and shows a message.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

using Agent2GO.Helpers;
using Agent2GO.Templates;
using Color = Agent2GO.Helpers.Color;

namespace Agent2GO.Pages
{
	public class LoginPage : Agent2GOPage
	{
		Entry edtUName;
		Entry edtPass;
		Entry edtServer;
		/// <summary>
		/// Started when a sign-in begins; every result path on the main thread stops and hides it
		/// again.
		/// </summary>
		ActivityIndicator indicator;
		/// <summary>
		/// Set once in the constructor with an as-cast; if Application.Current is not an
		/// Agent2GOApp this is null and the next access to app.language throws.
		/// </summary>
		Agent2GOApp app;

		/// <summary>
		/// allowAutoLogin only controls the automatic sign-in; the saved user and server are
		/// prefilled either way.
		/// </summary>
		public LoginPage (bool allowAutoLogin)
		{
			app = Application.Current as Agent2GOApp;

			Title = app.language.MSG_LOGON;

			BackgroundColor = Color.White;

			NavigationPage.SetHasNavigationBar (this, false);

			var imgLogo = new Xamarin.Forms.Image {
				Source = ImageSource.FromFile ("login_logo.png"),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};

			var tophead = new Grid {
				BackgroundColor = Color.Blue.ToFormsColor (),
				HeightRequest=250,
				Children = {  imgLogo }
			};

			edtUName = new Entry {
				Placeholder = app.language.MSG_USERNAME,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.Black
			};

			edtPass = new Entry {
				Placeholder = app.language.MSG_PASSWORD,
				HorizontalOptions = LayoutOptions.Fill,
				TextColor = Color.Black,
				IsPassword = true,
				VerticalOptions = LayoutOptions.Center

			};

			edtServer = new Entry {
				Placeholder = app.language.MSG_SERVER,
				HorizontalOptions = LayoutOptions.Fill,
				IsPassword = false,
				VerticalOptions = LayoutOptions.Center
			};

			// Three auto-height rows, one per entry, all in the 300-unit middle column between two
			// 10-unit margins.
			Grid layoutInputs = new Grid {
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.Center,
				RowDefinitions = {
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				},
				ColumnDefinitions = {
					new ColumnDefinition { Width = new GridLength(10) },
					new ColumnDefinition { Width = 300 },
					new ColumnDefinition { Width = new GridLength(10) },
				}
			};

			layoutInputs.Children.Add (edtUName, 1, 0);
			layoutInputs.Children.Add (edtPass, 1, 1);
			layoutInputs.Children.Add (edtServer, 1, 2);

			//set style
			var styleButton = new Style(typeof(Button))
			{
				Setters = {
					new Setter { Property = Button.BackgroundColorProperty, Value = Color.Blue.ToFormsColor() },
					new Setter { Property = Button.TextColorProperty, Value = Color.White },
					new Setter { Property = Button.BorderRadiusProperty, Value = 6 },
					new Setter { Property = Button.HeightRequestProperty, Value = Device.OnPlatform(40,52,0) }
				}
			};

			// Device.OnPlatform takes the iOS, Android and Windows Phone cases in that order, so
			// only iOS gets a width of 110; the height setter above likewise picks 40, 52 or 0.
			var widthSetter = new Setter { Property = Button.WidthRequestProperty };
			Device.OnPlatform(() => { widthSetter.Value = 110; }, null, null, null);
			styleButton.Setters.Add(widthSetter);

			indicator = new ActivityIndicator {
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Color = Color.Black,
				IsVisible = false
			};

			var btnOk = new Agent2GOButton { Style = styleButton, Text = app.language.MSG_LOGON, HorizontalOptions = LayoutOptions.Center };

			var lblRegister = new Label
			{ 
				Text = app.language.MSG_REGISTER,
				HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.Blue.ToFormsColor(),
				FontAttributes = FontAttributes.Bold,
				HorizontalTextAlignment = TextAlignment.Center,
				IsVisible = false
			};

			btnOk.Clicked += BtnOk_Clicked;

			//Autologin datas
			string agentAutoLoginSaveString = "";

			// Saved parameters are pipe-separated as user|server|password, the same order
			// SaveParameters receives below; at least two fields are needed to prefill.
			string parameters = DependencyService.Get<IParameterSaveAndLoad>().LoadParameters();
			if (parameters != null && parameters.Trim() != "")
			{
				string[] aParameters = parameters.Split('|');

				if(aParameters.Length > 1)
				{
					edtUName.Text = aParameters[0];
					edtServer.Text = aParameters[1];

					try
					{
						// A two-field string such as "u|s" makes this index throw; the empty catch
						// leaves agentAutoLoginSaveString empty, so no password is restored.
						agentAutoLoginSaveString = aParameters[2];
					}
					catch{};
				}
			}

			// Defaults for the user settings, kept when nothing is saved or fewer than three
			// fields are present.
			app.Properties["prm_KM"] = 3;
			app.Properties["prm_RMB"] = true;
			app.Properties["prm_MPG"] = -10;

			// Saved settings override the defaults: "5|0|20" gives prm_KM 5, prm_RMB false and
			// prm_MPG 20. A non-numeric field makes Convert.ToInt32 throw, and nothing here
			// catches it.
			parameters = DependencyService.Get<IParameterSaveAndLoad>().LoadUserParameters();
			if (parameters != null && parameters.Trim() != "")
			{
				string[] param = parameters.Split('|');

				if(param.Length > 2)
				{
					app.Properties["prm_KM"] = Convert.ToInt32(param[0]);
					app.Properties["prm_RMB"] = Convert.ToInt32(param[1]) == 1;
					app.Properties["prm_MPG"] = Convert.ToInt32(param[2]);
				}

			}

			// The saved password is restored only while prm_RMB is true, so turning that setting
			// off also turns off the automatic sign-in.
			if(Convert.ToBoolean(app.Properties ["prm_RMB"]) && !string.IsNullOrEmpty(agentAutoLoginSaveString))
			{
				edtPass.Text = agentAutoLoginSaveString;

				if (allowAutoLogin && !string.IsNullOrEmpty(edtUName.Text) && !string.IsNullOrEmpty(edtPass.Text) &&
					!string.IsNullOrEmpty(edtServer.Text))
				{
					// Runs the sign-in directly, with null event args, before Content is assigned;
					// the handler only needs the fields and the indicator, which already exist.
					BtnOk_Clicked(btnOk, null);
				}
			}

			ScrollView generalScrollView=new ScrollView();
			generalScrollView.Content= new StackLayout
			{
				VerticalOptions = LayoutOptions.StartAndExpand,
				Children = {
					tophead,
					layoutInputs,
					btnOk,
					lblRegister,
					new Label {
						TextColor = Color.Gray.ToFormsColor(),
						Text = "v.2.0 - (c)Dalbera A.Ş.",
						HorizontalOptions = LayoutOptions.Fill,
						HorizontalTextAlignment = TextAlignment.Center
					},
					new Label {
						TextColor = Color.Gray.ToFormsColor(),
						Text = "www.dalbera.example",
						HorizontalOptions = LayoutOptions.Fill,
						HorizontalTextAlignment = TextAlignment.Center
					},

					indicator
				},
			};

		Content = generalScrollView;

		}
		/// <summary>
		/// Checks the form on the UI thread, then hands the network work to a background task, so
		/// the method returns before the sign-in finishes.
		/// </summary>
		void BtnOk_Clicked(object sender, EventArgs e)
		{
			Unfocus();

			// A missing user name or password stops here, but an empty server does not: it falls
			// back to the built-in host.
			if (string.IsNullOrEmpty(edtUName.Text) || string.IsNullOrEmpty(edtPass.Text))
			{
				ShowError(app.language.MSG_PLEASEENTERYOURLOGIN);
				return;
			}

			if (string.IsNullOrEmpty(edtServer.Text))
			{
				edtServer.Text = "agent.dalbera.example";
			}

			// Trimmed before SetUrl and before storing, so the server value saved later has no
			// surrounding spaces.
			edtServer.Text = edtServer.Text.Trim();

			// Any exception from SetUrl is reported as a malformed server entry and ends the
			// sign-in before the indicator starts.
			try
			{
				Agent2GOApp.ServiceManager.SetUrl(edtServer.Text);
			}
			catch
            {
				ShowError("Sunucu yazımı doğru değil! Lütfen düzeltin! " + edtServer.Text);
				return;
			}
			indicator.IsVisible = true;
			indicator.IsRunning = true;

			// The worker and the main-thread callback read the credentials back from
			// app.Properties, not from the entries.
			app.Properties["uName"] = edtUName.Text;
			app.Properties["uPass"] = edtPass.Text;
			app.Properties["serverUrl"] = edtServer.Text;

			Task.Factory.StartNew(() => {

                try
                {
                    // Reachability is checked first, so an unreachable server gets its own message
                    // rather than the user-not-found one.
                    if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                    {
                        Agent2GO.Data.User user = Agent2GOApp.ServiceManager.GetUser(app.Properties["uName"].ToString(), app.Properties["uPass"].ToString());
                        if (user != null)
                        {
                            app.Properties["uId"] = user.Id;
                            app.Properties["cId"] = user.CompanyId;
                            app.Properties["fName"] = user.Description;
                            app.Properties["email"] = user.EMail;
                            app.Properties["phone"] = user.Phone;
                            app.Properties["ufirstName"] = user.FistName;
                            app.Properties["ulastName"] = user.LastName;

                            // A latitude of exactly 0 counts as no known position and sends no GPS
                            // report. The unboxing casts need uId and cId to hold int values;
                            // otherwise the outer catch shows the error.
                            if (app.Latitude != 0)
                                Agent2GOApp.ServiceManager.SendGPSPosition((int)app.Properties["cId"], (int)app.Properties["uId"], app.Latitude, app.Longitude);

                            // Saving, the Azure calls and the page switch run on the main thread;
                            // an exception among them is shown and the login page stays.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                try
                                {
                                    DependencyService.Get<IParameterSaveAndLoad>().SaveParameters(app.Properties["uName"].ToString(), app.Properties["serverUrl"].ToString(), app.Properties["uPass"].ToString());

                                    indicator.IsVisible = false;
                                    indicator.IsRunning = false;

                                    // Null tags skip both saving them and registering the device;
                                    // the sign-in still goes on to the main page.
                                    AppAzureManager.DefaultManager.Tags = Agent2GOApp.ServiceManager.GetAzureTags();

                                    if (AppAzureManager.DefaultManager.Tags != null)
                                    {
                                        DependencyService.Get<IParameterSaveAndLoad>().SaveAzureTags(AppAzureManager.DefaultManager.Tags);

                                        Agent2GOApp.ServiceManager.RegisterDeviceForAzure();
                                    }

                                    // Replaces the application's whole root page, so this login
                                    // page is no longer shown.
                                    app.MainPage = new MasterAppPage();
                                }
                                catch (Exception exx)
                                {

                                    indicator.IsVisible = false;
                                    indicator.IsRunning = false;
                                    ShowError(exx.Message);

                                }
                            });
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                indicator.IsVisible = false;
                                indicator.IsRunning = false;
                                ShowError(app.language.MSG_USERNOTFOUND);
                            });
                        }
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            indicator.IsVisible = false;
                            indicator.IsRunning = false;
                            ShowError(app.language.MSG_SERVERNOTEXISTS);
                        });
                    }
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        indicator.IsVisible = false;
                        indicator.IsRunning = false;
                        ShowError(ex.Message);
                    });
                }
			});
        }

        /// <summary>
        /// Stops the indicator before showing the device-registration message, the same order the
        /// other error paths follow.
        /// </summary>
        private void ShowDeviceRegisterError()
        {
            indicator.IsVisible = false;
            indicator.IsRunning = false;

            ShowError(app.language.MSG_DEVICEREGISTER);
        }
    }
}
