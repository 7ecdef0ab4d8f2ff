/*
 * Shows a read-only card for one duty reply. It displays the avatar and name of the reply's user,
 * the note, the answer and the reply time, followed by two photos. Each photo can be opened full
 * screen when its data is present. The whole card sits in a scroll view.
 */
using Agent2GO.Helpers;
using Agent2GO.Templates;
using ImageCircle.Forms.Plugin.Abstractions;
using System.IO;

using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Tap360Color = Agent2GO.Helpers.Color;


namespace Agent2GO.Pages
{
	public class DutyReplyPage : Agent2GOPage
	{
		Agent2GOApp app;

		public DutyReplyPage (Agent2GO.Data.DutyData data)
		{
			app = Application.Current as Agent2GOApp;

			Title = app.language.MSG_DUTYCARD;
			Icon = null;

			// Source stays null when there is no photo data; otherwise each read creates a new
			// stream over the same array.
			Image imgPhoto = new Image () { 
				WidthRequest = 100, HeightRequest = 100, 
				Source = (data.PhotoData == null) ? null : ImageSource.FromStream (() => new MemoryStream (data.PhotoData))
			};
			var tgr = new TapGestureRecognizer ();
			tgr.Tapped += (s, e) => {
				// The tap handler checks for data again, so tapping an empty image does nothing.
				if (data.PhotoData != null)
					app.MasterPage.OpenDetailPage (new ImageFullPage (data.PhotoData,this));
			};
			imgPhoto.GestureRecognizers.Add (tgr);

			Image imgRPhoto = new Image () { 
				WidthRequest = 100, HeightRequest = 100,
				Source = (data.RPhotoData == null) ? null : ImageSource.FromStream (() => new MemoryStream (data.RPhotoData))
			};
			var tgr2 = new TapGestureRecognizer ();
			tgr2.Tapped += (s, e) => {
				if (data.RPhotoData != null)
					app.MasterPage.OpenDetailPage (new ImageFullPage (data.RPhotoData,this));
			};
			imgRPhoto.GestureRecognizers.Add (tgr2);

			var scrollView = new ScrollView ();

			StackLayout content = new StackLayout {
				Padding  = new Thickness(5,10,5,0),
				VerticalOptions = LayoutOptions.StartAndExpand,
				Children = {
					new StackLayout () { 
						Orientation = StackOrientation.Horizontal, 
						HorizontalOptions = LayoutOptions.FillAndExpand,
						VerticalOptions = LayoutOptions.StartAndExpand,
						Children = { new CircleImage() { 
								 	WidthRequest = 72, HeightRequest = 72, BorderColor = Tap360Color.DarkGray.ToFormsColor(), FillColor = Color.Transparent, BorderThickness = 1,
									Source = string.Format ("http://{0}/agent2gors/reqimg.aspx?avt={1}&cid={2}&g={3}",app.Properties ["serverUrl"].ToString (), data.RecId,(int)(app.Properties["cId"]),TextGenerator.RandomString(4))
								},
								new Label () { Text = data.RUserName }
							}
					},

					new StackLayout () { 
						Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Fill,
						Children = { 
							new Label () { Text = "Yorum" },
							new Editor () { Text = data.ReplyNote ,HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = Color.Black, IsEnabled = false }
						}
					},
					new StackLayout () { 
						Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Fill,
						Children = { 
							new Label () { Text = "Cevap" },
							new Label () { Text = data.AnswerStr }
						}
					},
					new StackLayout () { 
						Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Fill,
						Children = { 
							new Label () { Text = "Zaman" },
							new Label () { Text = string.Format ("{0:dd.MM.yyyy HH:mm}", data.ReplyDate) }
						}
					},

					new StackLayout () { 
						Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand,
						Children = { 
							imgPhoto, imgRPhoto
						}
					},
				}
			};

			scrollView.Content = content;
			// The scroll view lets the card, with its two 100-unit photos, be scrolled when it is
			// taller than the screen.
			Content = scrollView;

		}



	}
}
