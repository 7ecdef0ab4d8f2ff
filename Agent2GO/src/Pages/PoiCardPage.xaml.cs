/*
 * Builds a detail card for one map point. It has a blue header with avatar, title, distance and
 * two action buttons, then a two-tab strip that switches between a web view of the point's info
 * page and a scrollable list of duties, plus toolbar items for navigation and reports. The
 * constructor lays out the whole view, then starts a background task that fetches reports,
 * responsible staff and call contacts. That task stores them in the fields the click and toolbar
 * handlers read later. UI changes from that work are posted back with
 * Device.BeginInvokeOnMainThread, and duties load only when their tab is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Agent2GO.Data;
using Agent2GO.Helpers;
using Agent2GO.Templates;
using Xamarin.Forms;
using ImageCircle.Forms.Plugin.Abstractions;
using Acr.UserDialogs;
using Color = Agent2GO.Helpers.Color;

namespace Agent2GO.Pages
{
	public class PoiCardPage : Agent2GOPage
	{
		/// <summary>
		/// Supplies language strings, the Properties values used for URLs and service calls
		/// (serverUrl, uName, uPass, cId, uId) and the MasterPage used to open further pages.
		/// </summary>
		private Agent2GOApp app;
		/// <summary>
		/// Shares one grid cell with lstduties; the tab handlers keep exactly one of the two
		/// visible.
		/// </summary>
		private WebView browser;
		private ScrollView lstduties;

		/// <summary>
		/// The point being shown; RefreshDuties reads its Id after the constructor has finished.
		/// </summary>
		private MapPin md;

		/// <summary>
		/// Both lists start empty and are replaced wholesale by the background load, so taps before
		/// that load finishes find nobody to list.
		/// </summary>
		private List<User> callperson = new List<User>();
		private List<User> merchsresponsible = new List<User>();
		/// <summary>
		/// Stays null until the background load sets it; each entry is a ';'-separated string whose
		/// field 0 is the report id and field 1 its title.
		/// </summary>
		private string[] reports;
		
		public PoiCardPage(Agent2GOApp pApp, MapPin pMd)
		{
			md = pMd;
			app = pApp;
			Title = app.language.MSG_POICARD;
			Icon = null;



			var lblArea = new Label
			{
				Text = pMd.Title,
				FontSize = 14,
				FontAttributes = FontAttributes.Bold,
				TextColor = Xamarin.Forms.Color.White,
				HorizontalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.End
			};
			Label lblDistance = new Label
			{
				Text = pMd.DistanceStr,
				FontSize = 12,
				TextColor = Xamarin.Forms.Color.White,
				HorizontalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.End
			};

			// White buttons with blue text and rounded corners, used for the two header actions.
			var flatBlueStyle = new Style(typeof(Button))
			{
				Setters =
				{
					new Setter
					{
						Property = VisualElement.BackgroundColorProperty,
						Value =Xamarin.Forms.Color.White
					},
					new Setter
					{
						Property = Button.TextColorProperty,
						Value =Color.Blue.ToFormsColor(),
					},
					new Setter
					{
						Property = Button.BorderRadiusProperty,
						Value = 6
					}
				}
			};

			//Buttons
			var btnduty = new Agent2GOButton()
			{
				Style = flatBlueStyle,
				FontSize = 9,
				FontAttributes = FontAttributes.Bold,
				Text = app.language.BTN_SENDNEWS,
			};
			// Only iOS gets fixed widths for the header buttons; other platforms size them from
			// the layout.
			Device.OnPlatform(iOS: () =>
			{
				btnduty.WidthRequest = 120;
			});
			// Does nothing while merchsresponsible is empty; C# foreach gives each iteration its
			// own mr, so each sheet option opens AddDutyPage for that person's Id.
			btnduty.Clicked += (s, e) =>
			{
				if (merchsresponsible.Count > 0)
				{
					var mConfig = new ActionSheetConfig();
					mConfig.SetTitle("Görev atanacak SDE seçin.");
					foreach (var mr in merchsresponsible)
					{
						mConfig.Add(mr.FistName, () => app.MasterPage.OpenDetailPage(new AddDutyPage(true, mr.Id)));
					}
					UserDialogs.Instance.ActionSheet(mConfig);
				}
			};
			var btcall = new Agent2GOButton()
			{
				Style = flatBlueStyle,
				FontSize = 9,
				FontAttributes = FontAttributes.Bold,
				Text = "Ara",
			};
			Device.OnPlatform(iOS: () =>
			{
				btcall.WidthRequest = 50;
			});
			// Each contact's number is confirmed in an alert before dialing, and dialing is
			// skipped when no IDialer implementation is registered with DependencyService.
			btcall.Clicked += (s, e) =>
			{
				var mConfig = new ActionSheetConfig();
				mConfig.SetTitle("Lütfen arama için kişi seçin.");
				mConfig.SetCancel();
				foreach (var c in callperson)
				{
					mConfig.Add(c.Description, async () =>
					{
						var answer = await DisplayAlert(app.language.MSG_DIALNUMBER,
							string.Format(app.language.MSG_WDIALNUM, c.Phone), app.language.MSG_YES, app.language.MSG_NO);
						if (answer)
						{
							var dialer = DependencyService.Get<IDialer>();
							if (dialer != null)
								dialer.Dial(c.Phone);
						}
					});
				}
				UserDialogs.Instance.ActionSheet(mConfig);
			};

			// Tab strip: one 40-unit row split into two equal star columns, info on the left and
			// duties on the right.
			var mgrid = new Grid
			{
				ColumnSpacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Blue.ToFormsColor(),
				RowDefinitions = { new RowDefinition() { Height = new GridLength(40) } },
				ColumnDefinitions = {
					new ColumnDefinition() { Width = new GridLength(1,GridUnitType.Star) },
					new ColumnDefinition() { Width = new GridLength(1,GridUnitType.Star) }
				}
			};
			// Inactive tab look, with pale blue text on the blue strip.
			var buttonStyle = new Style(typeof(Button))
			{
				Setters =
				{
					new Setter
					{
						Property = VisualElement.BackgroundColorProperty,
						Value = Color.Blue.ToFormsColor()
					},
					new Setter
					{
						Property = Button.BorderWidthProperty,
						Value = 0
					},
					new Setter
					{
						Property = Button.TextColorProperty,
						Value =Xamarin.Forms.Color.FromHex("#C9E6FB")
					}
				}

			};
			// Active tab look, with white text; the info tab starts with it.
			var buttonStyle2 = new Style(typeof(Button))
			{
				Setters =
				{
					new Setter
					{
						Property = VisualElement.BackgroundColorProperty,
						Value =Color.Blue.ToFormsColor()
					},
					new Setter
					{
						Property = Button.BorderWidthProperty,
						Value = 0
					},
					new Setter
					{
						Property = Button.TextColorProperty,
						Value = Xamarin.Forms.Color.White
					}
				}

			};
			var btninfo = new Button
			{
				Style = buttonStyle2,

				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				FontSize = 11,
				Text = app.language.BTN_INFO,
				FontAttributes = FontAttributes.Bold
			};
			var btndutys = new Button
			{
				Style = buttonStyle,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				FontSize = 11,
				Text = app.language.BTN_DUTYS,
				FontAttributes = FontAttributes.Bold
			};
			mgrid.Children.Add(btninfo, 0, 0);
			mgrid.Children.Add(btndutys, 1, 0);
			// The Style reference doubles as tab state, so a tap acts only when this button still
			// has the inactive style, and repeat taps on the active tab do nothing. Switching back
			// rebuilds the URL with a new 4-character rndc value, so every reload requests a
			// different address.
			btninfo.Clicked += (s, e) =>
			{
				if (btninfo.Style == buttonStyle)
				{
					browser.IsVisible = true;
					lstduties.IsVisible = false;
					browser.Source = "http://" + app.Properties["serverUrl"] + "/agent/togomerchinfo.aspx?unm=" +
						Uri.EscapeDataString(app.Properties["uName"].ToString()) + "&psw=" + Uri.EscapeDataString(app.Properties["uPass"].ToString()) + "&poi=" + pMd.Id + "&typ=0&rndc=" +
						TextGenerator.RandomString(4);
					btninfo.Style = buttonStyle2;
					btndutys.Style = buttonStyle;
				}
			};
			// Each switch to the duties tab calls RefreshDuties again, so the list is refetched
			// rather than cached.
			btndutys.Clicked += (s, e) =>
			{
				if (btndutys.Style == buttonStyle)
				{
					browser.IsVisible = false;
					lstduties.IsVisible = true;
					btninfo.Style = buttonStyle;
					btndutys.Style = buttonStyle2;
					RefreshDuties(0);
				}
			};
			
			// Same URL shape as the info tab handler builds, loaded at once because the info tab
			// is the starting tab.
			browser = new WebView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Source = "http://" + app.Properties["serverUrl"] + "/agent/togomerchinfo.aspx?unm=" +
					Uri.EscapeDataString(app.Properties["uName"].ToString()) + "&psw=" + Uri.EscapeDataString(app.Properties["uPass"].ToString()) + "&poi=" + pMd.Id + "&typ=0&rndc=" +
					TextGenerator.RandomString(4)

			};
			lstduties = new ScrollView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				IsVisible = false
			};
			// Both views occupy the same cell; visibility alone decides which one shows.
			var mdetailLayout = new Grid()
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Xamarin.Forms.Color.White,
				Children = { browser, lstduties }
			};
			var cLayout = new StackLayout
			{
				Spacing = 0,
				BackgroundColor = Xamarin.Forms.Color.White,
				Children={
					new Grid{
						ColumnSpacing=4,
						BackgroundColor=Color.Blue.ToFormsColor(),
						HeightRequest=230,	
						Children={
							new StackLayout{
								Orientation=StackOrientation.Vertical,
								BackgroundColor=Color.Blue.ToFormsColor(),
								HorizontalOptions=LayoutOptions.Center,
								VerticalOptions=LayoutOptions.Center,
								Children={
									new CircleImage{
										// new Uri throws if Avatar is null or not an absolute URI,
										// which would stop the constructor.
										Source=ImageSource.FromUri(new Uri(pMd.Avatar)),
										WidthRequest=92,	
										HeightRequest=92,
										BorderColor=Xamarin.Forms.Color.White,		
										FillColor=Xamarin.Forms.Color.Transparent,
										BorderThickness=1,
										HorizontalOptions=LayoutOptions.Center,
										VerticalOptions=LayoutOptions.Center,
									},
									lblArea,
									lblDistance,
									new StackLayout{
										Padding =new Thickness(5,10,0,0),
										Orientation=StackOrientation.Horizontal,
										BackgroundColor=Color.Blue.ToFormsColor(),
										HorizontalOptions=LayoutOptions.FillAndExpand,
										VerticalOptions=LayoutOptions.End,
										HeightRequest = 38,
										Children={btnduty,btcall}
									}
								}
							}
						}							 
					},
					mgrid,					
					mdetailLayout					
				}
			};

			Content = cLayout;

			// The navigation item is added only when Data exists and its latitude is nonzero, so a
			// point at latitude exactly 0 gets none.
			if (pMd.Data != null && pMd.Data.Lat!=0.0d)
			{
				ToolbarItems.Add(new ToolbarItem("btnnav", "ico_pin.png", () =>
					{
						Agent2GOApp.ServiceManager.OpenNavigationApp(pMd.Data.Lat,pMd.Data.Lng,pMd.Title);
					
					}, ToolbarItemOrder.Default));
			}
			// The sheet is rebuilt on every tap from the current reports value. reportFields is
			// declared inside the loop, so each option's lambda keeps its own id and title.
			var btnrp = new ToolbarItem("btnrp", "ico_reportt.png", () =>
			{
				var mConfig = new ActionSheetConfig();
				mConfig.SetTitle(app.language.MSG_SLC);
				mConfig.SetCancel();
				if (reports != null)
				{
					for (int i = 0; i < reports.Length;i++)
					{
						var reportFields = reports[i].Split(';');
						mConfig.Add(reportFields[1], () => app.MasterPage.OpenDetailPage(new BrowserRPPage("http://" + 
							app.Properties["serverUrl"] + "/agent/mobiles/wallreportrouter.aspx?unm=" +
						Uri.EscapeDataString(app.Properties["uName"].ToString()) + "&psw=" + Uri.EscapeDataString(app.Properties["uPass"].ToString()) + "&id=" + reportFields[0]+"&poiid="+pMd.Id,reportFields[1])));
					}
				}
				UserDialogs.Instance.ActionSheet(mConfig);
			}, ToolbarItemOrder.Default);
			ToolbarItems.Add(btnrp);
			// Stays disabled until the background load finds at least one contact.
			btcall.IsEnabled = false;

			//Butonlar aktif edilir.
			Task.Factory.StartNew(() =>
			{
				try
				{
					// When the service is unreachable nothing is fetched, and the buttons and
					// report item keep their initial states.
					if (Agent2GOApp.ServiceManager.IsServiceAvailable())
					{
						try{
							// A failure here skips every later lookup and jumps to the catch that
							// shows the error. The staff and contact lookups each have their own
							// try, so a failure in one still lets the other run.
							reports = Agent2GOApp.ServiceManager.GetPoiReports((int)app.Properties["cId"],(int)app.Properties["uId"], pMd.Id);
							try{
								merchsresponsible = Agent2GOApp.ServiceManager.GetPoiRouteMerchs((int)app.Properties["cId"], pMd.Id);
								if (merchsresponsible.Count == 0)
								{
									Device.BeginInvokeOnMainThread(() => btnduty.IsEnabled = false);
								}
								else
								{
									Device.BeginInvokeOnMainThread(() => btnduty.IsEnabled = true);
								}
							}catch (Exception){
								Device.BeginInvokeOnMainThread(() => btnduty.IsEnabled = false);
							}
							try{
								callperson = Agent2GOApp.ServiceManager.GetPoiCallPerson((int)app.Properties["cId"], pMd.Id);
								foreach (User c in callperson)
								{
									// Numbers are converted once at load, so the dial alert and
									// the dialer both receive the converted form.
									c.Phone = PhonewordTranslator.ToNumber(c.Phone);
								}
								if(callperson.Count>0){	
									Device.BeginInvokeOnMainThread(() =>
									{
										btcall.IsEnabled = true;
									});							
								}											
							}catch{
								Device.BeginInvokeOnMainThread(() =>
								{
									btcall.IsEnabled = false;
								});	
							}
							// The report item is removed when the service returns no list or an
							// empty one, since its sheet would offer nothing.
							if (reports == null)
							{
								Device.BeginInvokeOnMainThread(() =>
								{
									ToolbarItems.Remove(btnrp);
								});
							}
							else if (reports.Length == 0)
							{
								Device.BeginInvokeOnMainThread(() =>
								{
									ToolbarItems.Remove(btnrp);
								});							
							}
						}catch(Exception ex){
							ShowError(ex.Message);
						}
					}
				}catch(Exception ex){
					ShowError(ex.Message);
				}
			});
		}

		/// <summary>
		/// Shows a loading overlay, then fetches the point's duties on a background task. If any
		/// come back, it sorts them by Status and replaces lstduties' content on the main thread
		/// with one CardView each.
		/// </summary>
		public void RefreshDuties(int orderType)
		{
			UserDialogs.Instance.ShowLoading(app.language.MSG_LOADING, MaskType.Clear);
			Task.Factory.StartNew(() =>
			{
				try
				{
					if (Agent2GOApp.ServiceManager.IsServiceAvailable())
					{
						var slst = Agent2GOApp.ServiceManager.GetPSDuties((int)app.Properties["cId"], md.Id,0);
						if (slst.Count > 0)
						{
							// OrderBy is a stable ascending sort, so duties with equal Status keep
							// the order the service returned.
							var slist = slst.OrderBy(o => o.Status).ToList();
							Device.BeginInvokeOnMainThread(() =>
							{
								try
								{
									var layout = new StackLayout
									{
										Spacing = 15,
										VerticalOptions = LayoutOptions.StartAndExpand,
									};
									layout.Padding = new Thickness(10);
									foreach (var c in slist)
									{
										layout.Children.Add(new CardView(c,false));
									}

									// Clearing first means the new StackLayout fully replaces any
									// cards from an earlier refresh.
									lstduties.Content = null;
									lstduties.Content = new StackLayout { Children = { layout } };

								}
								catch (Exception e)
								{
									ShowError(e.Message);
								}
							});
						}
						else
						{
							// With no duties the previous list content is left in place and only a
							// message is shown.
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
				catch (Exception e)
				{
					ShowError(e.Message);
				}
				// Posted outside the try, so the overlay is hidden after success, an empty result,
				// an unreachable service or an exception.
				Device.BeginInvokeOnMainThread(() =>
				{
					UserDialogs.Instance.HideLoading();
				});
			});
		}
	}
}
