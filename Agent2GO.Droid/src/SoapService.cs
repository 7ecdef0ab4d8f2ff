/*
 * Android implementation of ISoapService that wraps one SOAP proxy, Agent2GoService.Service, and
 * converts its replies into the shared Data models used by the Forms app. Most list methods follow
 * the same path: call the proxy, pass the reply through DeCompression.ToObject, cast it to a
 * string, parse it with DataTools.StringToDataSet, then map each row of the first table to a
 * model, often rendering a map icon with ImageUtils.drawTextToBitmap. SetUrl must run before
 * remote calls so the proxy targets the chosen server. The activity and app fields must be
 * assigned before the device, navigation, push and tag methods, which dereference them.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;
using Acr.UserDialogs;
using TK.CustomMap;
using Plugin.CurrentActivity;
using Agent2GO.Data;
using Xamarin.Forms.Platform.Android;

namespace Agent2GO.Droid
{
	public class SoapService : ISoapService
	{

		/// <summary>
		/// Single proxy instance shared by every call; SetUrl and IsServiceAvailable change its Url
		/// and Timeout in place, so those settings carry over to all later requests.
		/// </summary>
		Agent2GoService.Service webService;
		/// <summary>
		/// GetAzureTags reads boxed int values under the keys "cId" and "uId" from its Properties,
		/// so both must be present before that call.
		/// </summary>
		public Agent2GOApp app;

		/// <summary>
		/// Supplies the content resolver, system services and StartActivity; RegisterDeviceForAzure
		/// casts it to MainActivity, so it must be that type when that method runs.
		/// </summary>
		public Android.App.Activity activity;
		#region ---- ISoapService Members ----

		/// <summary>
		/// Only SetUrl sets this to true; the constructor starts it false.
		/// </summary>
		public bool isUrlSetComplete { get; set; }

		/// <summary>
		/// The proxy is created with its default Url; isUrlSetComplete stays false until SetUrl is
		/// called.
		/// </summary>
		public SoapService()
		{
			isUrlSetComplete = false;
			webService = new Agent2GoService.Service();

		}

		/// <summary>
		/// Copy of the proxy Url taken in SetUrl.
		/// </summary>
		private string url;
		/// <summary>
		/// Host given to SetUrl, reused in GetChatUsersHistorySum to build avatar links.
		/// </summary>
		public string server { get; set; }

		/// <summary>
		/// Builds an identifier by concatenating the trimmed Android ID, telephony device ID and
		/// build serial, in that order. Each source is read in its own empty catch, so a failing
		/// lookup leaves that part empty while the others still contribute, and a null from any
		/// source is skipped.
		/// </summary>
		private string GetDeviceID()
		{
			string deviceId = "";

			string androidId = "";

			string telephonyDeviceId = "";
			string serial = "";

			try
			{
				androidId = Android.Provider.Settings.Secure.GetString(activity.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
			}
			catch { }
			try
			{
				telephonyDeviceId = ((Android.Telephony.TelephonyManager)activity.GetSystemService(Android.Content.Context.TelephonyService)).DeviceId;
			}
			catch { }
			try
			{
				serial = Android.OS.Build.Serial;
			}
			catch { }


			// CheckDeviceRegister sends this exact concatenation, so reordering the parts or
			// trimming differently yields a different identifier.
			if (androidId != null)
				deviceId = androidId.Trim();
			if (telephonyDeviceId != null)
				deviceId += telephonyDeviceId.Trim();
			if (serial != null)
				deviceId += serial.Trim();

			return deviceId;
		}

		/// <summary>
		/// Asks the server whether this device's identifier is registered for the given company and
		/// user ids.
		/// </summary>
		public bool CheckDeviceRegister(int pCId, int pUserId)
		{
			return webService.CheckDeviceRegister(pCId, pUserId, GetDeviceID());
		}
		/// <summary>
		/// Push registration runs only while MainActivity reports it is waiting and the manager
		/// already holds tags. Initialize precedes Register, and the flag is cleared afterwards, so
		/// repeated calls do nothing until the flag is set again.
		/// </summary>
		public void RegisterDeviceForAzure()
		{
			if (((MainActivity)activity).IsWaitingForAzureRegister && AppAzureManager.DefaultManager.Tags != null)
			{
				//Push Notif
				GcmService.Initialize(activity);
				GcmService.Register(activity);
				((MainActivity)activity).IsWaitingForAzureRegister = false;
			}
		}

		public void OpenNavigationApp(double pLat, double pLong, string pDescription)
		{
			// Builds a geo: URI whose query is latitude,longitude followed by the description in
			// parentheses. ToString follows the current culture, which may use a comma as the
			// decimal separator, so Replace turns 41,0082 into 41.0082 and keeps the comma between
			// the two coordinates unambiguous.
			Android.Net.Uri navigation = Android.Net.Uri.Parse("geo:0,0?q=" + pLat.ToString().Replace(",", ".") + "," + pLong.ToString().Replace(",", ".") + " (" + pDescription + ")");
			Android.Content.Intent navigationIntent = new Android.Content.Intent(Android.Content.Intent.ActionView, navigation);
			// Hands the geo URI to whichever app handles ACTION_VIEW.
			activity.StartActivity(navigationIntent);
		}

		public void SetUrl(string pServer)
		{
			isUrlSetComplete = true;
			server = pServer;
			webService.Url = "http://" + pServer + "//Agent2GoService/service.asmx";
			url = webService.Url;
		}

		/// <summary>
		/// Probes the server with a 5000 ms timeout, and any exception counts as unavailable. The
		/// timeout is then set to 30000 ms whether the probe succeeded or not, so later calls use
		/// the longer limit regardless of what it was before.
		/// </summary>
		public bool IsServiceAvailable()
		{
			bool tstOk = false;
			try
			{
				webService.Timeout = 5000;
				webService.CheckServiceAvailable();
				tstOk = true;
			}
			catch
			{
			}
			webService.Timeout = 30000;
			return tstOk;
		}

		/// <summary>
		/// Returns null when the server returns no user. Otherwise it copies USER fields into
		/// Data.User: Description comes from FNAME, FistName from YNAME and LastName from YSNAME.
		/// </summary>
		public Data.User GetUser(string pUserName, string pPassword)
		{
			Agent2GoService.USER u = webService.GetUser(pUserName, pPassword);
			if (u != null)
				return new Data.User() { Id = u.ID, Description = u.FNAME, EMail = u.EML, Phone = u.PHN, CompanyId = u.CID, FistName = u.YNAME, LastName = u.YSNAME };
			return null;

		}
		/// <summary>
		/// Same USER mapping as GetUser, looked up by company and user id instead of credentials.
		/// </summary>
		public Data.User GetUserInfo(int pCId, int pUserId)
		{
			Agent2GoService.USER u = webService.GetUserInfo(pCId, pUserId);
			if (u != null)
				return new Data.User() { Id = u.ID, Description = u.FNAME, EMail = u.EML, Phone = u.PHN, CompanyId = u.CID, FistName = u.YNAME, LastName = u.YSNAME };
			return null;

		}

		public byte[] GetUserAvatar(int pCId, int pUserId, int pSize, int pRadius)
		{
			// The decompressed reply is cast straight to byte[], so any other object type throws
			// InvalidCastException.
			return (byte[])DeCompression.ToObject(webService.GetUserAvatar(pCId, pUserId, pSize, pRadius));
		}
		/// <summary>
		/// Maps an ICO code to a bubble drawable. Each of the eight listed codes has its own
		/// resource, and any other value, including null, falls back to bgy.
		/// </summary>
		private int GetPinBubbleImage(string val)
		{
			if (val == "bgr")
				return Resource.Drawable.bgr;
			if (val == "bgrw")
				return Resource.Drawable.bgrw;
			if (val == "brd")
				return Resource.Drawable.brd;
			if (val == "brdw")
				return Resource.Drawable.brdw;
			if (val == "bgy")
				return Resource.Drawable.bgy;
			if (val == "bgyw")
				return Resource.Drawable.bgyw;
			if (val == "bbl")
				return Resource.Drawable.bbl;
			if (val == "bblw")
				return Resource.Drawable.bblw;
			else
				return Resource.Drawable.bgy;
		}

		/// <summary>
		/// Merch pin set: R, G and Z select red, green and yellow, and any other code falls back to
		/// green.
		/// </summary>
		private int GetPinMerchImage(string val)
		{
			if (val == "R")
				return Resource.Drawable.pin_v_red;
			if (val == "G")
				return Resource.Drawable.pin_v_green;
			if (val == "Z")
				return Resource.Drawable.pin_v_yellow;
			else
				return Resource.Drawable.pin_v_green;
		}

		/// <summary>
		/// Same codes as GetPinMerchImage, mapped onto the admin pin drawables.
		/// </summary>
		private int GetPinAdminImage(string val)
		{
			if (val == "R")
				return Resource.Drawable.pin_red;
			if (val == "G")
				return Resource.Drawable.pin_green;
			if (val == "Z")
				return Resource.Drawable.pin_yellow;
			else
				return Resource.Drawable.pin_green;
		}

		/// <summary>
		/// Fetches markers around a position within pDistance and maps every row of the first table
		/// to MarkerData. Only Merch and Bubble types get an icon; other types keep IconData null.
		/// A reply with no tables or no rows yields an empty list, not null.
		/// </summary>
		public List<MarkerData> GetMapMarkers(int pCId, int pUserId, double pLat, double pLong, int pDistance)
		{
			List<MarkerData> markerData = new List<MarkerData>();

			using (DataSet ds = DataTools.StringToDataSet((string)DeCompression.ToObject((webService.GetMapMarkers(pCId, pUserId, pLat, pLong, pDistance)))))
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					// Row count is captured once in i, and x walks the rows in server order.
					for (int i = ds.Tables[0].Rows.Count, x = 0; x < i; x++)
					{
						DataRow row = ds.Tables[0].Rows[x];

						var marker = new Data.MarkerData()
						{
							Id = Convert.ToInt32(row["ID"]),
							Description = Convert.ToString(row["DSC"]),
							Lat = DataTools.StringToDouble(row["LAT"].ToString()),
							Lng = DataTools.StringToDouble(row["LNG"].ToString()),
							IconName = row["ICO"].ToString(),
							Group1 = row["G1"].ToString(),
							Group2 = row["G2"].ToString(),
							FilterName1 = row["FLTNM1"].ToString(),
							FilterName2 = row["FLTNM2"].ToString(),
							FilterName3 = row["FLTNM3"].ToString(),
							Filter1 = row["FLT1"].ToString(),
							Filter2 = row["FLT2"].ToString(),
							Filter3 = row["FLT3"].ToString(),
							Type = (MarkerType)Convert.ToInt32(row["MRT"]),
							TRU = Convert.ToInt32(row["TRU"]),
							TVS = Convert.ToInt32(row["TVS"]),
							SFID = Convert.ToInt32(row["SFID"]),
							SFNM = Convert.ToString(row["SFNM"]),
							IconData = null
						};
						// Merch markers use the admin pin set when Group1 equals the literal
						// "Yönetici" and the merch set otherwise; both are drawn with empty text.
						if (marker.Type == MarkerType.Merch)
						{
							if (marker.Group1 != "Yönetici")
								marker.IconData = ImageUtils.drawTextToBitmap(Agent2GOApp.ServiceManager._context as Android.App.Activity, GetPinMerchImage(Convert.ToString(row["ICO"])), "");
							else
								marker.IconData = ImageUtils.drawTextToBitmap(Agent2GOApp.ServiceManager._context as Android.App.Activity, GetPinAdminImage(Convert.ToString(row["ICO"])), "");
						}
						// Bubble markers have their DSC text drawn onto the bubble image.
						if (marker.Type == MarkerType.Bubble)
						{
							marker.IconData = ImageUtils.drawTextToBitmap(Agent2GOApp.ServiceManager._context as Android.App.Activity, GetPinBubbleImage(Convert.ToString(row["ICO"])), Convert.ToString(row["DSC"]));
						}
						markerData.Add(marker);
					}
				}
			// Runs a generation-0 collection after the DataSet is disposed, reclaiming short-lived
			// objects allocated during parsing and mapping.
			GC.Collect(0);

			return markerData;
		}
		/// <summary>
		/// Builds a user's route for a date. Rows with ID -1 become numbered Point markers, and
		/// every other row becomes a Bubble showing its DSC text. A first pass counts the -1 rows
		/// into pointCount, and the second pass maps rows in server order, numbering points 1, 2, 3
		/// as they appear.
		/// </summary>
		public List<MarkerCoords> GetUserCoords(int pCId, int pUserId, DateTime pDate)
		{
			List<MarkerCoords> pointData = new List<MarkerCoords>();
			using (DataSet ds = DataTools.StringToDataSet((string)DeCompression.ToObject((webService.GetUserCoordsEx(pCId, pUserId, pDate)))))
			{
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					int pointNumber = 1;
					int pointCount = 0;
					int rowCount = ds.Tables[0].Rows.Count;
					for (var i = 0; i < rowCount; i++)
						if (Convert.ToInt32(ds.Tables[0].Rows[i]["ID"]) == -1)
							pointCount += 1;

					for (int i = rowCount, n = 0; n < i; n++)
					{
						DataRow row = ds.Tables[0].Rows[n];

						var coords = new Data.MarkerCoords
						{
							Id = Convert.ToInt32(row["ID"]),
							Type = (Convert.ToInt32(row["ID"]) != -1 ? MarkerType.Bubble : MarkerType.Point),
							Description = string.Format("{0:HH:mm}", Convert.ToDateTime(row["UPD"])),
							Lat = DataTools.StringToDouble(row["LAT"].ToString()),
							Lng = DataTools.StringToDouble(row["LNG"].ToString())
						};
						if (coords.Type == MarkerType.Point)
						{
							string paddedNumber = "";
							// Pads the number so labels line up before the time. 7 gets two spaces
							// before and four after, 42 gets one and three, and 123 gets none and
							// two, so 7 at 14:05 gives "  7    14:05".
							if (pointNumber < 10)
								paddedNumber = "  " + pointNumber + "    ";
							else if (pointNumber < 100)
								paddedNumber = " " + pointNumber + "   ";
							else
								paddedNumber = pointNumber + "  ";

							if (pointNumber == 1)
								coords.IconData = ImageUtils.drawTextToBitmap(Agent2GOApp.ServiceManager._context as Android.App.Activity, Resource.Drawable.alt, paddedNumber + string.Format("{0:HH:mm}", Convert.ToDateTime(row["UPD"])));
							else if (pointNumber == pointCount)
								coords.IconData = ImageUtils.drawTextToBitmap(Agent2GOApp.ServiceManager._context as Android.App.Activity, Resource.Drawable.alt, paddedNumber + string.Format("{0:HH:mm}", Convert.ToDateTime(row["UPD"])));
							else
								coords.IconData = ImageUtils.drawTextToBitmap(Agent2GOApp.ServiceManager._context as Android.App.Activity, Resource.Drawable.alt, paddedNumber + string.Format("{0:HH:mm}", Convert.ToDateTime(row["UPD"])));

							// Only Point rows advance the counter, so bubbles between route points
							// don't consume numbers.
							pointNumber++;
						}
						else
						{
							// For bubble rows, the description shown is DSC and the icon comes
							// from the ICO code, with that text drawn on it.
							coords.Description = Convert.ToString(row["DSC"]);
							coords.IconData = ImageUtils.drawTextToBitmap(Agent2GOApp.ServiceManager._context as Android.App.Activity, GetPinBubbleImage(Convert.ToString(row["ICO"])), coords.Description);
						}
						pointData.Add(coords);
					}
				}
			}
			return pointData;
		}

		/// <summary>
		/// Returns the people to call for a point of interest, filling only Description and Phone
		/// from DSC and PHN.
		/// </summary>
		public List<Data.User> GetPoiCallPerson(int pCId, int pPoiId)
		{
			List<Data.User> callData = new List<Data.User>();

			using (DataSet ds = DataTools.StringToDataSet((string)DeCompression.ToObject((webService.GetPoiCallPerson(pCId, pPoiId)))))
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					for (int i = ds.Tables[0].Rows.Count, x = 0; x < i; x++)
					{
						DataRow row = ds.Tables[0].Rows[x];

						callData.Add(new Data.User
						{
							Description = row["DSC"].ToString(),
							Phone = row["PHN"].ToString()
						});
					}
				}

			return callData;
		}

		/// <summary>
		/// TYP 1 maps to Merch and any other value to Bubble. DST -1 marks a missing location:
		/// DistanceM becomes 99999, which orders after real distances in an ascending sort, and
		/// DistanceStr becomes the fixed "&lt;KONUM YOK&gt;" label. Otherwise the text is the value
		/// plus "km", so 12 gives "12km".
		/// </summary>
		public List<MapPin> GetSearchResult(int pCId, int pUserId, string pSearchStr, int pType, double pLat, double pLong)
		{
			List<MapPin> pinData = new List<MapPin>();

			using (DataSet ds = DataTools.StringToDataSet((string)DeCompression.ToObject((webService.GetSearchResult(pCId, pUserId, pSearchStr, pType, pLat, pLong)))))
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					for (int i = ds.Tables[0].Rows.Count, x = 0; x < i; x++)
					{
						DataRow row = ds.Tables[0].Rows[x];
						pinData.Add(new MapPin
						{
							Id = Convert.ToInt32(row["ID"]),
							Title = row["DSC"].ToString(),
							Type = Convert.ToInt32(row["TYP"]) == 1 ? MarkerType.Merch : MarkerType.Bubble,
							DistanceM = Convert.ToInt32(row["DST"]) == -1 ? 99999 : Convert.ToInt32(row["DST"]),
							DistanceStr = Convert.ToInt32(row["DST"]) == -1 ? "<KONUM YOK>" : Convert.ToInt32(row["DST"]) + "km"
						});
					}
				}
			return pinData;
		}

		/// <summary>
		/// Any exception from the call is swallowed, so callers get no signal when a send fails.
		/// </summary>
		public void SendGPSPosition(int pCId, int pUserId, double pLat, double pLong)
		{
			try
			{
				webService.SendGPSPosition(pCId, pUserId, pLat, pLong);
			}
			catch { }
		}

		/// <summary>
		/// Returns one ChatConvUser per conversation partner. WH is the partner id and also the avt
		/// parameter of an avatar link built from server and the company id; MSG goes into Add2 and
		/// the relative time into Add1.
		/// </summary>
		public List<ChatConvUser> GetChatUsersHistorySum(int pCId, int pUserId)
		{
			List<ChatConvUser> list = new List<ChatConvUser>();

			using (DataSet ds = DataTools.StringToDataSet(
				(string)DeCompression.ToObject(
				webService.GetUserChatHistorySum(pCId, pUserId))))
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					var rowCount = ds.Tables[0].Rows.Count;
					for (int i = rowCount, x = 0; x < i; x++)
					{
						DataRow row = ds.Tables[0].Rows[x];
						var chatUser = new ChatConvUser()
						{
							Id = Convert.ToInt32(row["WH"]),
							Description = row["Description"].ToString(),
							Add2 = row["MSG"].ToString(),
							Avatar = string.Format("http://{0}/agent2gors/reqimg.aspx?avt={1}&cid={2}",
								 server, Convert.ToInt32(row["WH"]), pCId)
						};
						string timeText = "";
						// Age rule shared by the chat methods: 2 days or more shows dd.MM.yyyy, 1
						// up to 2 days shows the fixed "Dün" text, and anything under a day shows
						// HH:mm. For example, 30 hours gives "Dün" and 3 hours gives the clock
						// time. Age is measured against local DateTime.Now, and a negative age
						// also falls into the HH:mm case.
						var age = DateTime.Now - Convert.ToDateTime(row["CDT"]);
						if (age.TotalDays >= 2) timeText = string.Format("{0:dd.MM.yyyy}", Convert.ToDateTime(row["CDT"]));
						else if (age.TotalDays >= 1) timeText = "Dün";
						else timeText = string.Format("{0:HH:mm}", Convert.ToDateTime(row["CDT"]));

						chatUser.Add1 = timeText;

						list.Add(chatUser);
					}
				}
			return list;
		}
		/// <summary>
		/// Lists messages with one partner. TYP 0 is shown white and start-aligned, and any other
		/// TYP light green and end-aligned; time text follows the same age rule as the summary.
		/// </summary>
		public List<MsgConv> GetChatUsersHistory(int pCId, int pUserId, int pChatUserId)
		{

			List<MsgConv> list = new List<MsgConv>();

			using (DataSet ds = DataTools.StringToDataSet(
				(string)DeCompression.ToObject(
				webService.GetChatUsersHistory(pCId, pUserId, pChatUserId))))
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					var rowCount = ds.Tables[0].Rows.Count;
					for (int i = rowCount, x = 0; x < i; x++)
					{
						DataRow row = ds.Tables[0].Rows[x];
						var message = new MsgConv() { Msg = Convert.ToString(row["MSG"]), Typ = Convert.ToInt32(row["TYP"]) };
						if (message.Typ == 0)
						{
							message.Color = Color.FromHex("#fff");
							message.HO = LayoutOptions.StartAndExpand;
						}
						else
						{
							message.Color = Color.FromHex("#d6efd3");
							message.HO = LayoutOptions.EndAndExpand;
						}
						string timeText = "";
						var age = DateTime.Now - Convert.ToDateTime(row["CDT"]);
						if (age.TotalDays >= 2) timeText = string.Format("{0:dd.MM.yyyy}", Convert.ToDateTime(row["CDT"]));
						else if (age.TotalDays >= 1) timeText = "Dün";
						else timeText = string.Format("{0:HH:mm}", Convert.ToDateTime(row["CDT"]));

						message.Time = timeText;

						list.Add(message);
					}
				}
			return list;
		}
		/// <summary>
		/// The proxy takes the recipient id before the text, the reverse of this method's parameter
		/// order.
		/// </summary>
		public void SendMessage(int pCId, int pUserId, string pMsg, int pWhomId)
		{
			webService.SendMessage(pCId, pUserId, pWhomId, pMsg);
		}

		/// <summary>
		/// Polls for a pending chat notification. It returns null when the server has none or when
		/// anything inside the try throws, including the WDate conversion. Typ is set to 0, so the
		/// message gets the white, start-aligned style.
		/// </summary>
		public MsgConv CheckChatActiveNotifications(int pCId, int pUserId)
		{
			MsgConv msgConv = null;

			try
			{
				Agent2GoService.CHATINFO chatInfo = webService.CheckChatActiveNotifications(pCId, pUserId);
				if (chatInfo != null)
				{
					msgConv = new MsgConv()
					{
						WhomId = chatInfo.WhomId,
						WhomName = chatInfo.WhomName,
						Msg = chatInfo.Msg,
						Typ = 0
					};
					if (msgConv.Typ == 0)
					{
						msgConv.Color = Color.FromHex("#fff");
						msgConv.HO = LayoutOptions.StartAndExpand;
					}
					else
					{
						msgConv.Color = Color.FromHex("#d6efd3");
						msgConv.HO = LayoutOptions.EndAndExpand;
					}
					string timeText = "";
					var age = DateTime.Now - Convert.ToDateTime(chatInfo.WDate);
					if (age.TotalDays >= 2) timeText = string.Format("{0:dd.MM.yyyy}", Convert.ToDateTime(chatInfo.WDate));
					else if (age.TotalDays >= 1) timeText = "Dün";
					else timeText = string.Format("{0:HH:mm}", Convert.ToDateTime(chatInfo.WDate));

					msgConv.Time = timeText;
				}
			}
			catch { }

			return msgConv;
		}
		/// <summary>
		/// Passes straight through to the proxy, and exceptions propagate to the caller.
		/// </summary>
		public void ShareWallComment(int pCId, int pUserId, string pComment, byte[] pImage)
		{
			webService.ShareWallComment(pCId, pUserId, pComment, pImage);
		}

		/// <summary>
		/// Maps each duty row to a Card. ANS is optional, so ActionMessage is empty when that
		/// column is absent. STS 0 is Pending, 1 Completed and any other value Unresolved, and the
		/// status text and icon follow the same three cases.
		/// </summary>
		public List<Card> GetUserDuties(int pCId, int pUserId)
		{
			List<Data.Card> cards = new List<Data.Card>();

			using (DataSet ds = DataTools.StringToDataSet(
				(string)DeCompression.ToObject(
				webService.GetUserDuties(pCId, pUserId))))
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					for (int i = ds.Tables[0].Rows.Count, x = 0; x < i; x++)
					{
						DataRow row = ds.Tables[0].Rows[x];
						var card = new Data.Card
						{
							Id = Convert.ToInt32(row["ID"]),
							Title = Convert.ToString(row["DSC"]),
							Description = Convert.ToString(row["WHM"]),
							DueDate = Convert.ToDateTime(row["EDT"]),
							CreatedDate = Convert.ToDateTime(row["CRT"]),
							ActionMessage = ds.Tables[0].Columns.Contains("ANS") ? Convert.ToString(row["ANS"]) : "",
							Status = Convert.ToInt32(row["STS"]) == 0 ? CardStatus.Pending : (Convert.ToInt32(row["STS"]) == 1 ? CardStatus.Completed : CardStatus.Unresolved)
						};

						// Relative age from CRT: first written in whole days, then replaced by
						// hours when under a day, or by minutes when under an hour. The casts
						// truncate, so 3 days 5 hours gives "3 gün önce", 5 h 20 min gives "5 saat
						// önce" and 45 min gives "45 dakika önce".
						TimeSpan age = DateTime.Now - Convert.ToDateTime(row["CRT"]);
						card.DirationInMinutes = Convert.ToString((int)age.TotalDays) + " gün önce";
						card.StatusMessage = card.Status == CardStatus.Pending ? "Bekliyor" : (card.Status == CardStatus.Completed ? "Tamamlandı" : "Reddedildi");
						card.StatusMessageFileSource = card.Status == CardStatus.Pending ? Agent2GO.Templates.StyleKit.Icons.Alert :
							(card.Status == CardStatus.Completed ? Agent2GO.Templates.StyleKit.Icons.Completed : Agent2GO.Templates.StyleKit.Icons.Unresolved);

						if (age.TotalDays < 1)
						{
							if (age.TotalHours < 1)
							{
								card.DirationInMinutes = Convert.ToString((int)age.TotalMinutes) + " dakika önce";
							}
							else
							{
								card.DirationInMinutes = Convert.ToString((int)age.TotalHours) + " saat önce";
							}
						}
						cards.Add(card);

					}
				}
			return cards;
		}

		/// <summary>
		/// Filters duties by their links to points of interest. The decompressed reply is an
		/// ArrayList whose first two entries are string arrays, and element 1 of each holds the
		/// serialized duty table and the duty-to-poi link table respectively. A null or empty
		/// ArrayList returns null rather than an empty list.
		/// </summary>
		public List<Card> GetPSDuties(int pCId, int pRecId, int pType)
		{
			List<Card> cards = new List<Data.Card>();
			var rs = (ArrayList)DeCompression.ToObject(
				webService.GetPSDuties(pCId, pRecId, pType));
			if (rs == null)
				return null;
			else if (rs.Count == 0)
				return null;

			string[] dutylist = (string[])rs[0];
			string[] dutypoilist = (string[])rs[1];
			using (DataSet ds = DataTools.StringToDataSet(dutylist[1]))
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					for (int i = ds.Tables[0].Rows.Count, x = 0; x < i; x++)
					{
						DataRow row = ds.Tables[0].Rows[x];


						var includeDuty = false;
						using (DataSet ds1 = DataTools.StringToDataSet(dutypoilist[1]))
						{
							if (ds1.Tables.Count > 0)
							{
								if (ds1.Tables[0].Rows.Count > 0)
								{
									// With pType 1, a duty is included when it has no link rows,
									// or when at least one of its link rows has a poiid other than
									// -1. A duty whose only links all have poiid -1 is left out.
									if (pType == 1)
									{
										var dutyLinked = false;
										for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
										{
											if (Convert.ToInt32(ds1.Tables[0].Rows[j]["dutyid"]) == Convert.ToInt32(row["ID"]))
											{
												dutyLinked = true;
												if (Convert.ToInt32(ds1.Tables[0].Rows[j]["poiid"]) != -1)
												{

													includeDuty = true;
													break;
												}
											}
										}
										if (dutyLinked == false)
											includeDuty = true;

									}
									else
									{
										// For any other pType, a duty is included only if some
										// link row pairs it with pRecId.
										for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
											if (Convert.ToInt32(ds1.Tables[0].Rows[j]["dutyid"]) == Convert.ToInt32(row["ID"]) &&
												Convert.ToInt32(ds1.Tables[0].Rows[j]["poiid"]) == pRecId)
											{
												includeDuty = true;
												break;
											}
									}
								}
								else
								{
									// When the link table has no rows, or there is no table at
									// all, only pType 1 includes every duty.
									if (pType == 1)
									{
										includeDuty = true;
									}
								}
							}
							else
							{
								if (pType == 1)
								{
									includeDuty = true;
								}
							}
						}
						if (includeDuty == true)
						{
							// Same Card mapping, status texts and age text as GetUserDuties.
							var card = new Data.Card
							{
								Id = Convert.ToInt32(row["ID"]),
								Title = Convert.ToString(row["DSC"]),
								Description = Convert.ToString(row["WHM"]),
								DueDate = Convert.ToDateTime(row["EDT"]),
								CreatedDate = Convert.ToDateTime(row["CRT"]),
								ActionMessage = ds.Tables[0].Columns.Contains("ANS") ? Convert.ToString(row["ANS"]) : "",
								Status = Convert.ToInt32(row["STS"]) == 0 ? CardStatus.Pending : (Convert.ToInt32(row["STS"]) == 1 ? CardStatus.Completed : CardStatus.Unresolved)
							};

							TimeSpan age = DateTime.Now - Convert.ToDateTime(row["CRT"]);
							card.DirationInMinutes = Convert.ToString((int)age.TotalDays) + " gün önce";
							card.StatusMessage = card.Status == CardStatus.Pending ? "Bekliyor" : (card.Status == CardStatus.Completed ? "Tamamlandı" : "Reddedildi");
							card.StatusMessageFileSource = card.Status == CardStatus.Pending ? Agent2GO.Templates.StyleKit.Icons.Alert :
								(card.Status == CardStatus.Completed ? Agent2GO.Templates.StyleKit.Icons.Completed : Agent2GO.Templates.StyleKit.Icons.Unresolved);

							if (age.TotalDays < 1)
							{
								if (age.TotalHours < 1)
								{
									card.DirationInMinutes = Convert.ToString((int)age.TotalMinutes) + " dakika önce";
								}
								else
								{
									card.DirationInMinutes = Convert.ToString((int)age.TotalHours) + " saat önce";
								}
							}

							cards.Add(card);
						}
					}
				}
			return cards;
		}

		/// <summary>
		/// Packs the duty fields into a DUTYDATA and sends it to AddEditDuty together with the
		/// company, user and pExId, which travels beside the DUTYDATA rather than inside it.
		/// </summary>
		public void AddDuty(int pCId, int pUserId, int pExId, string pDescription, string pMsg, DateTime pStartDate, DateTime pEndDate,
			bool pIsPublic, bool pIsPhoto, bool pIsMerch, bool pIsMandatory, int pRecId, int pRecId2, byte[] pPhotoData)
		{
			webService.AddEditDuty(pCId, pUserId, pExId, new Agent2GoService.DUTYDATA
			{
				Description = pDescription,
				MsgNote = pMsg,
				StartDate = pStartDate,
				EndDate = pEndDate,
				IsPublic = pIsPublic,
				IsPhoto = pIsPhoto,
				IsMerch = pIsMerch,
				IsMandatory = pIsMandatory,
				RecId = pRecId,
				RecId2 = pRecId2,
				PhotoData = pPhotoData

			});
		}

		/// <summary>
		/// Returns null when the server has no duty; otherwise it copies the listed DUTYDATA
		/// fields, including the reply fields, into Data.DutyData.
		/// </summary>
		public DutyData GetDuty(int pCId, int pUserId, int pExId)
		{
			Data.DutyData d = null;
			Agent2GoService.DUTYDATA duty = webService.GetDuty(pCId, pUserId, pExId);
			if (duty != null)
			{
				d = new Data.DutyData()
				{
					Description = duty.Description,
					EndDate = duty.EndDate,
					IsMerch = duty.IsMerch,
					IsPhoto = duty.IsPhoto,
					IsPublic = duty.IsPublic,
					MsgNote = duty.MsgNote,
					PhotoData = duty.PhotoData,
					RPhotoData = duty.RPhotoData,
					RecId = duty.RecId,
					StartDate = duty.StartDate,
					AnswerStr = duty.AnswerStr,
					ReplyDate = duty.ReplyDate,
					ReplyNote = duty.ReplyNote,
					RUserName = duty.RUserName
				};
			}

			return d;
		}

		/// <summary>
		/// Takes the company and user ids from app.Properties rather than from parameters; a
		/// missing key or a value that is not a boxed int throws.
		/// </summary>
		public string[] GetAzureTags()
		{
			return webService.GetUserTags(
				(int)app.Properties["cId"],
				(int)app.Properties["uId"]);
		}

		/// <summary>
		/// Returns null when the server sends nothing; otherwise it copies D, M and W into the
		/// shared type.
		/// </summary>
		public NOTIFCOUNT GetNotificationCounts(int pCId, int pUserId)
		{
			Data.NOTIFCOUNT notifCount = null;
			Agent2GoService.NOTIFCOUNT nc = webService.GetNotificationCounts(pCId, pUserId);
			if (nc != null)
			{
				notifCount = new Data.NOTIFCOUNT()
				{
					D = nc.D,
					M = nc.M,
					W = nc.W
				};
			}
			return notifCount;
		}

		public void SetUserAvatar(int pCId, int pUserId, byte[] pData)
		{
			webService.SetUserAvatar(pCId, pUserId, pData);
		}
		public void SetUserInfo(int pCId, int pUserId, string pFirstName, string pLastName)
		{
			webService.SetUserInfo(pCId, pUserId, pFirstName, pLastName);
		}

		public string[] GetMainReports(int pCId, int pUserId)
		{
			return webService.GetMainReports(pCId, pUserId);
		}

		public string[] GetPoiReports(int pCId, int pUserId, int pPoiId)
		{
			return webService.GetPoiReports(pCId, pUserId, pPoiId);
		}

		public string[] GetStaffReports(int pCId, int pUserId, int pStaffId)
		{
			return webService.GetStaffReports(pCId, pUserId, pStaffId);
		}

		/// <summary>
		/// Maps the userid and merchad columns to Id and FistName only.
		/// </summary>
		public List<Data.User> GetPoiRouteMerchs(int pCId, int pPoiId)
		{
			List<Data.User> merchData = new List<Data.User>();

			using (DataSet ds = DataTools.StringToDataSet((string)DeCompression.ToObject((webService.GetPoiRouteMerchs(pCId, pPoiId)))))
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					for (int i = ds.Tables[0].Rows.Count, x = 0; x < i; x++)
					{
						DataRow row = ds.Tables[0].Rows[x];

						merchData.Add(new Data.User
						{
							Id = Convert.ToInt32(row["userid"]),
							FistName = row["merchad"].ToString()
						});
					}
				}

			return merchData;
		}

		/// <summary>
		/// Maps the poiid and poiad columns to Id and Name only.
		/// </summary>
		public List<Poi> GetMerchRouteCustomers(int pCId, int pUserId)
		{
			List<Poi> poiData = new List<Poi>();

			using (DataSet ds = DataTools.StringToDataSet((string)DeCompression.ToObject((webService.GetMerchRouteCustomers(pCId, pUserId)))))
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					for (int i = ds.Tables[0].Rows.Count, x = 0; x < i; x++)
					{
						DataRow row = ds.Tables[0].Rows[x];

						poiData.Add(new Poi
						{
							Id = Convert.ToInt32(row["poiid"]),
							Name = row["poiad"].ToString()
						});
					}
				}

			return poiData;
		}
		/// <summary>
		/// Works like GetMapMarkers for a single id, with three differences: Id comes from
		/// pMarkerId instead of the row, TRU and TVS are not read, and only Bubble markers get an
		/// icon.
		/// </summary>
		public List<MarkerData> GetMarkerDataById(int pCId, int pMarkerId, int pTyp)
		{
			List<MarkerData> markerData = new List<MarkerData>();

			using (DataSet ds = DataTools.StringToDataSet((string)DeCompression.ToObject((webService.GetMarkerDataById(pCId, pMarkerId, pTyp)))))
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					for (int i = ds.Tables[0].Rows.Count, x = 0; x < i; x++)
					{
						DataRow row = ds.Tables[0].Rows[x];

						var marker = new Data.MarkerData()
						{
							Id = pMarkerId,
							Description = Convert.ToString(row["DSC"]),
							Lat = DataTools.StringToDouble(row["LAT"].ToString()),
							Lng = DataTools.StringToDouble(row["LNG"].ToString()),
							IconName = row["ICO"].ToString(),
							Group1 = row["G1"].ToString(),
							Group2 = row["G2"].ToString(),
							FilterName1 = row["FLTNM1"].ToString(),
							FilterName2 = row["FLTNM2"].ToString(),
							FilterName3 = row["FLTNM3"].ToString(),
							Filter1 = row["FLT1"].ToString(),
							Filter2 = row["FLT2"].ToString(),
							Filter3 = row["FLT3"].ToString(),
							Type = (MarkerType)Convert.ToInt32(row["MRT"]),
							SFID = Convert.ToInt32(row["SFID"]),
							SFNM = Convert.ToString(row["SFNM"]),
							IconData = null
						};
						if (marker.Type == MarkerType.Bubble)
						{
							marker.IconData = ImageUtils.drawTextToBitmap(Agent2GOApp.ServiceManager._context as Android.App.Activity, GetPinBubbleImage(Convert.ToString(row["ICO"])), Convert.ToString(row["DSC"]));
						}
						markerData.Add(marker);
					}
				}
			GC.Collect(0);

			return markerData;
		}
		#endregion
	}
}
