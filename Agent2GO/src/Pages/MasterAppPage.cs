/*
 * Builds the app's master-detail shell: a side menu with a header (background image, avatar, user
 * name and three counter buttons) above a grouped list, and a detail area that shows one page
 * inside a navigation bar. The constructor registers the page on the app, builds the menu, picks
 * the first detail page from the stored prm_MPG value and wires list selection. RefreshCounts and
 * RefreshPage call the service on background tasks and post their results back to the UI thread.
 * Every user and server detail is read from app.Properties, whose indexer throws if serverUrl,
 * cId, uId, uName, uPass, fName, email, phone or prm_MPG is missing.
 */
using System;
using Xamarin.Forms;
using Agent2GO.Data;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;

using Agent2GO;

using ImageCircle.Forms.Plugin;
using ImageCircle.Forms.Plugin.Abstractions;

	
namespace Agent2GO.Pages
{
	public class MasterAppPage : MasterDetailPage
	{
		/// <summary>
		/// Counter buttons start at "0" until RefreshCounts writes the service values into them on
		/// the UI thread.
		/// </summary>
		Button lbli_msgc, lbli_dtyc, lbli_bgnc;
		ListView lstmenu;	
		CircleImage imgAvatar;

		/// <summary>
		/// Replaced with a new collection on each RefreshPage, then set as the list's ItemsSource
		/// once it is fully built.
		/// </summary>
		ObservableCollection<GroupedMenuItem> grouped { get; set; }
		GroupedMenuItem menus;
		public MasterAppPage ()
		{
			// Every later use of app assumes the running application is an Agent2GOApp; any other
			// type gives null here.
			Agent2GOApp app = Xamarin.Forms.Application.Current as Agent2GOApp;
			BackgroundColor = Agent2GO.Helpers.Color.White;
			Title = "Agent2GO";
			Icon = null;

			app.MasterPage = this;
																												
			lstmenu = new ListView { 
				ItemTemplate = new DataTemplate(typeof (Templates.MenuItemTemplate)),
				GroupHeaderTemplate = new DataTemplate(typeof(Templates.MenuItemGroupTemplate)),
				BackgroundColor = Agent2GO.Helpers.Color.White.ToFormsColor(),
				SeparatorVisibility = SeparatorVisibility.None,
				SeparatorColor = Agent2GO.Helpers.Color.LightGray.ToFormsColor(),
				IsGroupingEnabled = true
			};
			// ItemSelected fires only when the selection changes, so clearing it after each tap
			// lets the same item be chosen again; the null this produces is what the check at the
			// top of the ItemSelected handler skips.
			lstmenu.ItemTapped += (s,e) => ((ListView)s).SelectedItem = null;

			// Device.OnPlatform takes the iOS, Android and Windows Phone values in that order, so
			// the header is 280 high on iOS, 200 on Android and 0 elsewhere.
			Grid header = new Grid { Padding = new Thickness(0,0,0,0), HorizontalOptions = LayoutOptions.FillAndExpand, 
				HeightRequest = Device.OnPlatform(280, 200, 0)
			};

				Image imgBack = new Image {
					Source = new UriImageSource { CachingEnabled = false, Uri = new Uri(string.Format("http://{0}/agent2gors/images/togoub_{1}.jpg", app.Properties["serverUrl"].ToString(), app.Properties["cId"].ToString())) }, 
					HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill,
					Aspect = Aspect.AspectFill,
				};
				header.Children.Add(imgBack);

				// Row 0 (18 high) holds the three captions and row 1 (40 high) the counter buttons
				// beneath them, in three equal star columns.
				Grid lblLayout = new Grid { 
					Padding = new Thickness(10,0,0,0),
					ColumnSpacing = 0, 
					VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand,
					RowDefinitions = {
					new RowDefinition { Height = new GridLength(18, GridUnitType.Absolute) },
					new RowDefinition { Height = new GridLength(40, GridUnitType.Absolute) }},
					ColumnDefinitions = {
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }}
				};
				
				var l_msgc = new Label { Text = app.language.MSG_MSHNOTIFY, FontSize = 12, TextColor = Xamarin.Forms.Color.White};
				var l_dtyc = new Label { Text = app.language.MSG_DUTY, FontSize = 12, TextColor = Xamarin.Forms.Color.White};
				var l_bgnc = new Label { Text = app.language.MSG_WALLNOTIFY, FontSize = 12, TextColor = Xamarin.Forms.Color.White};

				lbli_msgc = new Button { BackgroundColor =  Color.Transparent, BorderColor = Color.Transparent, Text = "0",  TextColor = Xamarin.Forms.Color.White, FontSize = 20, FontAttributes = FontAttributes.Bold };
				// Each counter button first closes the side menu and then swaps the detail page,
				// just as a list selection does.
				lbli_msgc.Clicked += (s,e) => { this.IsPresented = false; this.OpenDetailMenuPage(new ChattingPage(app)); };

				lbli_dtyc = new Button { BackgroundColor =  Color.Transparent, BorderColor = Color.Transparent, Text = "0",  TextColor = Xamarin.Forms.Color.White, FontSize = 20, FontAttributes = FontAttributes.Bold };
				lbli_dtyc.Clicked += (s,e) => { this.IsPresented = false; this.OpenDetailMenuPage(new DutiesPage()); };

				lbli_bgnc = new Button { BackgroundColor =  Color.Transparent, BorderColor = Color.Transparent, Text = "0",  TextColor = Xamarin.Forms.Color.White, FontSize = 20, FontAttributes = FontAttributes.Bold };
				// EscapeDataString keeps characters such as & or = in the user name or password
				// from splitting the query string.
				lbli_bgnc.Clicked += (s,e) => { this.IsPresented = false; this.OpenDetailMenuPage(new MWallPage(string.Format("http://{0}/agent/mobile_wall.aspx?unm={1}&psw={2}", app.Properties["serverUrl"].ToString(),Uri.EscapeDataString(app.Properties["uName"].ToString()), Uri.EscapeDataString(app.Properties["uPass"].ToString())))); };
					
				
				lblLayout.Children.Add(l_msgc, 0,0); lblLayout.Children.Add(l_dtyc, 1,0); lblLayout.Children.Add(l_bgnc, 2,0);

				lblLayout.Children.Add(lbli_msgc, 0, 1); lblLayout.Children.Add(lbli_dtyc, 1,1); lblLayout.Children.Add(lbli_bgnc, 2,1);

				// Starts with the bundled placeholder; RefreshPage later points it at the server
				// avatar.
				imgAvatar = new CircleImage {
					BorderColor = Color.White, FillColor = Color.Transparent, BorderThickness = 1,
					HeightRequest = 82, WidthRequest = 82,
					Source = ImageSource.FromFile("uperson.png")
				};

				// The second line under the name shows email, falls back to uName when email is
				// empty, and to phone when both are empty.
				var headerLayout = new StackLayout { Padding = new Thickness(0, 20, 0,10), BackgroundColor=Color.Transparent, Orientation = StackOrientation.Vertical,
					Children = {
						new StackLayout {
							BackgroundColor = Color.Transparent,
							Padding = new Thickness(10, 10, 0, 10),
							Orientation = StackOrientation.Horizontal,
							Children = { 
								imgAvatar,
								new StackLayout {  BackgroundColor = Color.Transparent, Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center,	
									Children = {
										new Label { Text = app.Properties["fName"].ToString(), FontSize = 15, FontAttributes = FontAttributes.Bold, BackgroundColor = Color.Transparent, TextColor = Agent2GO.Helpers.Color.White },
										new Label { BackgroundColor = Color.Transparent, Text = string.IsNullOrEmpty(app.Properties["email"].ToString()) ? string.IsNullOrEmpty(app.Properties["uName"].ToString()) ? app.Properties["phone"].ToString() : app.Properties["uName"].ToString() : app.Properties["email"].ToString(), FontSize = 12, FontAttributes = FontAttributes.Bold , TextColor = Agent2GO.Helpers.Color.White}
									}}
							}}, lblLayout
					}};
				header.Children.Add(headerLayout);
			// Menu page:
				ContentPage menuPage = new ContentPage {
					BackgroundColor = Agent2GO.Helpers.Color.White,
					Title = "Menu", Icon = "settings.png",
					Content = new StackLayout {
						Children = { header, 
							new StackLayout { Orientation = StackOrientation.Vertical, BackgroundColor = Agent2GO.Helpers.Color.White, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, 
							Children = {lstmenu}  }
						}
					}
				};

			Master = menuPage;

			// The stored value must be a boxed int or the cast throws. The codes match the menu
			// ids (-10 map, -20 wall, -25 chat, -30 duties, -40 visit chart), and any other value
			// opens the map.
			int prm_MPG =(int)app.Properties ["prm_MPG"];
			if (prm_MPG == -10) {// Map
				this.OpenDetailMenuPage(new MapPage(app));
			} else if (prm_MPG == -20) {// Wall
				this.OpenDetailMenuPage(new MWallPage(string.Format("http://{0}/agent/mobile_wall.aspx?unm={1}&psw={2}", app.Properties["serverUrl"].ToString(),Uri.EscapeDataString(app.Properties["uName"].ToString()), Uri.EscapeDataString(app.Properties["uPass"].ToString()))));
			} else if (prm_MPG == -25) {// Chats
				this.OpenDetailMenuPage(new ChattingPage(app));
			} else if (prm_MPG == -30) {// Duty
				this.OpenDetailMenuPage(new DutiesPage());
			} else if (prm_MPG == -40) {// Visit Chart
				this.OpenDetailMenuPage(new BrowserPage(string.Format("http://{0}/agent/mobile_chart_visit.aspx?unm={1}&psw={2}", app.Properties["serverUrl"].ToString(),Uri.EscapeDataString(app.Properties["uName"].ToString()), Uri.EscapeDataString(app.Properties["uPass"].ToString())), ""));
			} else {
				this.OpenDetailMenuPage(new MapPage(app)); // default
			}
																																																													
			// Shares the id scheme used for the start page, so a menu entry and a prm_MPG value
			// with the same number open the same page.
			lstmenu.ItemSelected += (s, e) => {
				if (e.SelectedItem == null)
					return;

				AppMenuItem menuItem = ((AppMenuItem)e.SelectedItem);

				// Ids below -1 are the built-in entries; anything else came from GetMainReports,
				// e.g. id 12 opens wallreportrouter.aspx with id=12, titled with the entry's text.
				if (menuItem.Id < -1) {
					if (menuItem.Id == -10) {// app.language.MSG_MAP
						this.OpenDetailMenuPage(new MapPage(app));
					} else if (menuItem.Id == -20) {// app.language.MSG_WALL
						this.OpenDetailMenuPage(new MWallPage(string.Format("http://{0}/agent/mobile_wall.aspx?unm={1}&psw={2}", app.Properties["serverUrl"].ToString(),Uri.EscapeDataString(app.Properties["uName"].ToString()), Uri.EscapeDataString(app.Properties["uPass"].ToString()))));
					} else if (menuItem.Id == -25) {// app.language.MSG_CHAT
						this.OpenDetailMenuPage(new ChattingPage(app));
					} else if (menuItem.Id == -30) {// app.language.MSG_DUTY
						this.OpenDetailMenuPage(new DutiesPage());
					} else if (menuItem.Id == -40) {// Visit Chart
						this.OpenDetailMenuPage(new BrowserPage(string.Format("http://{0}/agent/mobile_chart_visit.aspx?unm={1}&psw={2}", app.Properties["serverUrl"].ToString(),Uri.EscapeDataString(app.Properties["uName"].ToString()), Uri.EscapeDataString(app.Properties["uPass"].ToString())), ""));
					} else if (menuItem.Id == -45) {// app.language.MSG_SETNGS
						// Settings is pushed onto the current detail navigation stack instead of
						// replacing Detail, so back returns to the page underneath.
						this.OpenDetailPage(new SettingsPage());
					} else if (menuItem.Id == -50) {// app.language.MSG_EXIT
						// Exit swaps the whole MainPage for a LoginPage, leaving this master page
						// behind.
						app.MainPage = new LoginPage(false);
					}
				} else {
					this.OpenDetailMenuPage(new BrowserPage(string.Format("http://{0}/agent/mobiles/wallreportrouter.aspx?unm={1}&psw={2}&id={3}", app.Properties["serverUrl"].ToString(),Uri.EscapeDataString(app.Properties["uName"].ToString()), Uri.EscapeDataString(app.Properties["uPass"].ToString()), menuItem.Id.ToString()), menuItem.Title));
				}
				this.IsPresented = false;
			};

			// Only the counts load here; the menu list is filled by RefreshPage when the page
			// appears.
			RefreshCounts();
		}

		public void ShowError(string message)
		{
			// Message reads as the localized warning word, a comma, then the text, shown as a
			// six-second toast.
			UserDialogs.Instance.Toast (new ToastConfig (string.Format ("{0},{1}", (Application.Current as Agent2GOApp).language.MSG_WARN, message)) { 
				BackgroundColor = System.Drawing.Color.Tomato, MessageTextColor = System.Drawing.Color.White,
				Duration = TimeSpan.FromSeconds (6)
			});
		}

		public void RefreshCounts(){
			try{
				// Runs on a background task; the labels are touched only inside
				// BeginInvokeOnMainThread. An unreachable service is thrown so it reaches the same
				// catch that shows the toast, and null counts leave the buttons unchanged.
				Task.Factory.StartNew(() => {
					try {	
						if(Agent2GOApp.ServiceManager.IsServiceAvailable()){
							var counts = Agent2GOApp.ServiceManager.GetNotificationCounts((int)(Application.Current as Agent2GOApp).Properties["cId"],(int)(Application.Current as Agent2GOApp).Properties["uId"]);
							if (counts != null) {
								Device.BeginInvokeOnMainThread (() => {
									// lbli_msgc takes M, lbli_bgnc takes W and lbli_dtyc takes D.
									lbli_msgc.Text = counts.M.ToString();
									lbli_bgnc.Text = counts.W.ToString();
									lbli_dtyc.Text = counts.D.ToString();
								});
							}
						}else{
							throw new Exception((Application.Current as Agent2GOApp).language.MSG_SERVERNOTEXISTS);
						}
					} catch(Exception ex) {
						Device.BeginInvokeOnMainThread (() => ShowError(ex.Message));
					}
				});
			}
			catch{}

		}

		public void RefreshPage() {
			Agent2GOApp app = Xamarin.Forms.Application.Current as Agent2GOApp;
			Task.Factory.StartNew(() => {
				try {	
					// Cleared first so that if the service call fails, menus stays null rather
					// than keeping the previous group.
					menus = null;
					string[] rpts=null;
					if(Agent2GOApp.ServiceManager.IsServiceAvailable()){
						rpts = Agent2GOApp.ServiceManager.GetMainReports((int)app.Properties["cId"],(int)app.Properties["uId"]);										
					}else{
						throw new Exception(app.language.MSG_SERVERNOTEXISTS);
					}
														
					// Built entirely off the UI thread and handed to the list only after both
					// groups are complete.
					grouped = new ObservableCollection<GroupedMenuItem>();
					menus = new GroupedMenuItem{ LongName = app.language.MSG_APPS, ShortName="u"};
					GroupedMenuItem reports = new GroupedMenuItem{ LongName = app.language.MSG_REPORTS, ShortName="r"};

					// for small icons on master page.
					menus.Add(new AppMenuItem { Id =-10, Title= app.language.MSG_MAP, ImageName="ico_map.png"});
					menus.Add(new AppMenuItem { Id =-20, Title= app.language.MSG_WALL, ImageName="ico_wall.png"});
					menus.Add(new AppMenuItem { Id =-25, Title= app.language.MSG_CHAT, ImageName="ico_chat.png"});
					menus.Add(new AppMenuItem { Id =-30, Title= app.language.MSG_DUTY, ImageName="ico_duty.png"});
					menus.Add(new AppMenuItem { Id =-45, Title= app.language.MSG_SETNGS, ImageName="ico_settings.png"});
					menus.Add(new AppMenuItem { Id =-50, Title= app.language.MSG_EXIT, ImageName="ico_exit.png"});
					
					// Each report string is "id;title", e.g. "12;Monthly sales" gives Id 12 and
					// Title "Monthly sales". A non-numeric id or a string without ';' throws, and
					// the catch below shows that as a toast.
					if(rpts!=null){for (int i = 0; i < rpts.Length; i++) reports.Add(new AppMenuItem { Id = Convert.ToInt32(rpts[i].Split(';')[0]), Title= CutString(rpts[i].Split(';')[1]), ImageName="ico_reportx.png"});}
					
					grouped.Add(menus);
					// The reports group appears only when the service returned at least one
					// report.
					if(rpts!=null && rpts.Length!=0) grouped.Add(reports);// dont show if there is no reports.
					
					Device.BeginInvokeOnMainThread(() => {
						// The random four-character g value changes the URL on every refresh, so a
						// new avatar is fetched instead of a cached one; the string converts
						// implicitly to an image source.
						imgAvatar.Source = string.Format("http://{0}/agent2gors/reqimg.aspx?avt={1}&cid={2}&g={3}",app.Properties["serverUrl"].ToString(),((int)app.Properties["uId"]), ((int)app.Properties["cId"]), Agent2GO.Helpers.TextGenerator.RandomString(4));
						lstmenu.ItemsSource = grouped;
					});	
					
				} catch (Exception ex) {
					Device.BeginInvokeOnMainThread (() => ShowError(ex.Message));
				}
			});
		}

		/// <summary>
		/// The menu and avatar reload each time this page appears, not only when it is first built.
		/// </summary>
		protected override void OnAppearing() {
			base.OnAppearing ();
			RefreshPage();
		}

		public void OpenDetailMenuPage(Page page)
		{
			(Xamarin.Forms.Application.Current as Agent2GOApp).ActivePage = page;
			// Each call wraps the page in a new NavigationPage, discarding whatever stack the
			// previous detail page had.
			Detail = new NavigationPage(page) { Tint = Agent2GO.Helpers.Color.Blue.ToFormsColor(), BarBackgroundColor = Agent2GO.Helpers.Color.Blue.ToFormsColor(), Title = "Agent2GO", BarTextColor = Agent2GO.Helpers.Color.White };
		}
		public void OpenDetailPage(Page page)
		{
			(Xamarin.Forms.Application.Current as Agent2GOApp).PrevModalPage = (Xamarin.Forms.Application.Current as Agent2GOApp).ActiveModalPage;
			(Xamarin.Forms.Application.Current as Agent2GOApp).ActiveModalPage = page;
			// The push is not awaited, so this returns before the navigation finishes.
			Detail.Navigation.PushAsync(page);
		}

		protected override bool OnBackButtonPressed() {
			// Returning false leaves the back button to the default platform handling.
			return false;
		}

		private string CutString(string val) {
			// Titles longer than 30 characters keep their first 28 and gain "...", so a
			// 40-character title becomes 31 characters; one of exactly 30 stays whole.
			return val.Length > 30 ? val.Substring(0, 28) + "..." : val;
		}

		/// <summary>
		/// Shaped as an event handler and does the same as the duty counter button: close the menu,
		/// then show DutiesPage.
		/// </summary>
		private void OpenDuties(Object s, EventArgs e) {
			this.IsPresented = false;
			this.OpenDetailMenuPage(new DutiesPage());
		}


	}
}
