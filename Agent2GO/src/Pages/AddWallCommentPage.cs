/*
 * Builds a screen for posting a wall comment with optional photo. The photo comes from the camera
 * or gallery toolbar items, and ShowPic stores it in imagedata as bytes. The send button reads the
 * entry text and passes it with imagedata and the stored cId and uId to ShareWallComment on a
 * background task, then returns to the main thread to report, close the page and refresh the wall.
 * DeletePic clears the photo, so a post then goes out without one.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Agent2GO.Helpers;
using Agent2GO.Templates;
using ImageCircle.Forms.Plugin.Abstractions;
using ModernHttpClient;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.IO;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Tap360Color = Agent2GO.Helpers.Color;

namespace Agent2GO.Pages
{
	public class AddWallCommentPage : Agent2GOPage
	{
		Agent2GOApp app;
		Entry edtnot;

		/// <summary>
		/// Null while no photo is attached; ShowPic sets it and DeletePic resets it.
		/// </summary>
		private byte[] imagedata = null;
		Image image;

		public AddWallCommentPage ()
		{

			app = Application.Current as Agent2GOApp;
			Title = app.language.MSG_NEWPOST;
			Icon = null;


			edtnot = new Entry () { Placeholder = app.language.MSG_WHATUTHINK, HorizontalOptions = LayoutOptions.FillAndExpand ,TextColor=Color.Black};


			Style Sbtn = new Style (typeof(Button)) {
				Setters = {
					new Setter {
						Property = VisualElement.BackgroundColorProperty,
						Value = Tap360Color.Blue.ToFormsColor ()
					},
					new Setter {
						Property = Button.TextColorProperty,
						Value = Color.White
					},
					new Setter {
						Property = Button.BorderRadiusProperty,
						Value = 6
					},
					new Setter {
						Property = VisualElement.HeightRequestProperty,
						Value = 52
					}
				}
			};


			image = new Image () { WidthRequest = 180, HeightRequest = 180 };
			var tgr = new TapGestureRecognizer ();
			// A tap opens the full-size view only when a photo is attached.
			tgr.Tapped += (s, e) => {
				if (imagedata!=null)
					app.MasterPage.OpenDetailPage (new ImageFullPage (imagedata,this));
			};
			image.GestureRecognizers.Add (tgr);

			Agent2GOButton btnShare = new Agent2GOButton () { Style = Sbtn, FontSize = 12, Text = app.language.BTN_SEND, WidthRequest = 120 };
			btnShare.Clicked += (object s, EventArgs e) => {


				// Read on the UI thread before the task starts, so the worker sends the text as it
				// was at tap time.
				var txt = edtnot.Text;

					UserDialogs.Instance.ShowLoading (app.language.MSG_LOADING, MaskType.Black);
					Task.Factory.StartNew (() => {
						try {
							// The property lookups and int casts sit inside the try, so a missing
							// or non-int cId or uId is reported like a failed share.
							Agent2GOApp.ServiceManager.ShareWallComment ((int)(app.Properties ["cId"]), (int)(app.Properties ["uId"]), txt,imagedata);
							// Dialogs, navigation and refresh touch the UI, so they are marshalled
							// back to the main thread.
							Device.BeginInvokeOnMainThread(()=>{
								ShowInfo (app.language.MSG_SHAREOK);

								UserDialogs.Instance.HideLoading ();
								app.MasterPage.Detail.Navigation.PopAsync();
								(app.ActivePage as MWallPage).Refresh();
							});

						} catch (Exception ex) {

							Device.BeginInvokeOnMainThread(()=>{
								UserDialogs.Instance.HideLoading ();
								ShowError (app.language.MSG_SHAREERROR + ex.Message);
							});

						}

					});
			};


			ToolbarItems.Add (new ToolbarItem ("btnphoto","ico_photo.png", async () => {

				// Initialize runs before the availability checks below, which read state it sets
				// up.
				await CrossMedia.Current.Initialize();

				if (CrossMedia.Current.IsCameraAvailable && CrossMedia.Current.IsTakePhotoSupported)
				{
					try {
						// A new GUID per shot keeps each stored photo's file name distinct.
						MediaFile file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions {
							Directory = "Sample",
							Name = Guid.NewGuid().ToString() + ".jpg"
						});

						if (file == null)
							return;

						ShowPic (file);

					}catch (Exception) {
						ShowError(app.language.MSG_NOCAMERA);
					}
				}
				else
				{
					ShowError(app.language.MSG_NOCAMERA);
				}

			}) { Order = ToolbarItemOrder.Default, Priority = 0 });

			ToolbarItems.Add (new ToolbarItem ("btnphotog","ico_gallery.png", async () => {

				// Unlike the camera item, no message is shown when picking is unsupported.
				if (CrossMedia.Current.IsPickPhotoSupported) {
					MediaFile file = await CrossMedia.Current.PickPhotoAsync();
					if (file == null)
						return;

					ShowPic (file);
				}

			}) { Order = ToolbarItemOrder.Default, Priority = 0 });

			StackLayout content = new StackLayout {Spacing	= 6,
				BackgroundColor = Color.White,
				Padding  = new Thickness(5,10,5,10),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = {
					new StackLayout () { 
						Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand,
						Children = { new CircleImage() { 
									WidthRequest = 72, HeightRequest = 72, BorderColor = Tap360Color.DarkGray.ToFormsColor(), FillColor = Color.Transparent, BorderThickness = 1,
									Source = string.Format ("http://{0}/agent2gors/reqimg.aspx?avt={1}&cid={2}&g={3}",app.Properties ["serverUrl"].ToString (), (int)(app.Properties["uId"]),(int)(app.Properties["cId"]),TextGenerator.RandomString(4))
								},
							edtnot
						}
					},
					new StackLayout () { 
						HorizontalOptions = LayoutOptions.Fill, 
						Children = { image }
					},
					new StackLayout () { 
						HorizontalOptions = LayoutOptions.Fill,
						Children = { btnShare }
					}
				}
			};

			Content = content;

		}

		// Reads the photo once, closing its stream, and shows it from those bytes.
		void ShowPic (MediaFile file)
		{
			using (MemoryStream ms = new MemoryStream()) {
				using (var stream = file.GetStream ())
					stream.CopyTo(ms);
				// The media file is released once its bytes are held in memory.
				file.Dispose ();
				imagedata = ms.ToArray();
			}
			// The lambda captures this local, so replacing or clearing imagedata later does not
			// change what this source reads; each read gets a fresh stream over the same bytes.
			var data = imagedata;
			image.Source = ImageSource.FromStream (() => new MemoryStream (data));
		}

		public void DeletePic ()
		{
			image.Source = null;
			imagedata = null;
		}


	}
}
