/*
 * Shows a tile grid for one staff member: a fixed first tile that opens the staff card, followed
 * by one tile per report the service returns for that person, drawn with PoiListTemplate. On each
 * appearance two background tasks start independently. One fetches the user's info and converts
 * its phone text with PhonewordTranslator. The other builds the report tiles and sets them on the
 * list on the main thread. The tapped item's Id selects the page to open.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using TK.CustomMap;
using DLToolkit.Forms.Controls;
using Agent2GO;
using Agent2GO.Data;
using Agent2GO.Templates;
using Agent2GO.Helpers;
using Color = Xamarin.Forms.Color;

namespace Agent2GO.Pages
{
	public class StaffCardFirstPage : Agent2GOPage
	{
		/// <summary>
		/// Raw rows from GetStaffReports, each split on ';' into an integer id and a title.
		/// </summary>
		string[] reports;
		/// <summary>
		/// Filled by the first background task from the user's phone and stays empty until that
		/// task finishes.
		/// </summary>
		string translatedNumber = "";
		MapPin md;
		FlowListView lst;
		public StaffCardFirstPage (MapPin pMd) : base ()
		{
			md = pMd;
			Agent2GOApp app = Application.Current as Agent2GOApp;
			Title = pMd.Title;
			Icon = null;
			lst = new FlowListView ( ) {
				BackgroundColor=Xamarin.Forms.Color.White,
				FlowColumnCount = 3,
				SeparatorVisibility = SeparatorVisibility.None,
				HasUnevenRows = false,
				FlowColumnTemplate = new DataTemplate( typeof(PoiListTemplate)),
				IsGroupingEnabled=false,
				RowHeight=120

			};
			// Id -98 marks the header tile and opens StaffCardPage. Other Ids are report ids,
			// opened in a browser page whose query sends the stored credentials, the report id and
			// this staff member's id as userid.
			lst.FlowItemTapped += (s, e) => {
				if (e.Item != null) {
					if((e.Item as MapPin).Id==-98) {
						app.MasterPage.OpenDetailPage (new StaffCardPage (pMd));
					}else {						
						app.MasterPage.OpenDetailPage (new BrowserRPPage ("http://"+app.Properties ["serverUrl"].ToString ()+"/agent/mobiles/wallreportrouter.aspx?unm="+Uri.EscapeDataString(app.Properties["uName"].ToString())+"&psw="+Uri.EscapeDataString(app.Properties["uPass"].ToString())+"&id="+(e.Item as MapPin).Id+"&userid="+pMd.Id.ToString (), (e.Item as MapPin).Title));
					}
				} 
			};
			StackLayout content = new StackLayout {
				BackgroundColor=Xamarin.Forms.Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = {
					lst
				}
			};
			Content = content;
		}
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			Agent2GOApp app = Application.Current as Agent2GOApp;
			// The two tasks are not ordered relative to each other, and a failure in one does not
			// stop the other.
			Task.Factory.StartNew (() => {
				try {
					if (Agent2GOApp.ServiceManager.IsServiceAvailable ()) {
						User u = Agent2GOApp.ServiceManager.GetUserInfo ((int)app.Properties ["cId"], md.Id);
						translatedNumber =PhonewordTranslator.ToNumber(u.Phone);	
					}
				} catch (Exception se) {
					ShowError (se.Message);
				}
			});
			Task.Factory.StartNew (() => {
				try {
					if (Agent2GOApp.ServiceManager.IsServiceAvailable ()) {
						try {
							var colors = "#4FC3F7, #66BB6A, #FBC02D, #448AFF, #90A4AE, #FF5722, #9575CD, #C2185B, #43A047, #FF6D00".Split (new [] { ",", " " }, StringSplitOptions.RemoveEmptyEntries);
							reports = Agent2GOApp.ServiceManager.GetStaffReports ( (int)app.Properties ["cId"], (int)app.Properties ["uId"], md.Id );
							List<MapPin> data = new List<MapPin> ();
							int colorIndex = 0;
							// As on the point page, the header uses colors[0] and reports cycle
							// from colors[1], so with ten colours the tenth report wraps back to
							// colors[0].
							data.Add(new MapPin{Id=-98,Title="Personel Kimlik Bilgileri",DefaultPinColor=Color.FromHex (colors [0]),Avatar="http://agent.vendor.example/agent/togorpimg/per.png"});colorIndex++;
							for (int i = 0; i < reports.Length; i++) {
								string[] records = reports [i].Split (';');
								if (colorIndex > colors.Length - 1) {
									colorIndex = 0;
								}
								// A malformed row, with a non-numeric id or no ';', throws and
								// drops the whole list into the inner catch.
								data.Add(new MapPin { Id=Convert.ToInt32(records[0]),Title=records[1],DefaultPinColor =Color.FromHex (colors [colorIndex]),
									Avatar="http://agent.vendor.example/agent/togorpimg/r"+Convert.ToString (app.Properties ["cId"])+"_"+Convert.ToInt32(records[0]).ToString ()+".png"
								});
								colorIndex++;
							}
							Device.BeginInvokeOnMainThread (() => {
								lst.FlowItemsSource = data;
							});							
						} catch (Exception ex) {
							ShowError (ex.Message);
						}
					}
				} catch (Exception se) {
					ShowError (se.Message);
				}
			});				
		}
	}
}
