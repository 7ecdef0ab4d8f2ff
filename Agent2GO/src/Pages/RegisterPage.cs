using System;
using Xamarin.Forms;
using Agent2GO.Templates;
using Agent2GO.Helpers;
using Agent2GO.Data;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Color = Agent2GO.Helpers.Color;
#if __ANDROID__
using Xamarin.Forms.Platform.Android;
#endif
#if __IOS__
using Xamarin.Forms.Platform.iOS;
#endif

namespace Agent2GO.Pages
{
	class RegisterPage : Agent2GOPage
	{
		Entry edtEMail;
		Label lblRes;
		ActivityIndicator indicator;
		Agent2GOApp app;
		public RegisterPage () : base ()
		{
			app = Application.Current as Agent2GOApp;
			Title = app.language.MSG_REGISTER;
			BackgroundColor = Color.White;
			NavigationPage.SetHasNavigationBar (this, false);
			Grid tc = new Grid () {
				BackgroundColor = Color.Blue.ToFormsColor (), HeightRequest = 250
			};
			Image logoImage = new Image () {
				Source = ImageSource.FromFile ("login_logo.png"),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};	
			tc.Children.Add (logoImage);
			edtEMail = new Entry {
				Placeholder = "E-Mail Adresi",
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.Black
			};
			lblRes = new Label {
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Center,
				TextColor = Color.Gray.ToFormsColor (),
				HorizontalTextAlignment = TextAlignment.Center
			};
			Grid layoutInputs = new Grid () {
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.Center
			};
			layoutInputs.RowDefinitions.Add (new RowDefinition { Height = 50 });
			layoutInputs.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			layoutInputs.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (10, GridUnitType.Absolute) });
			layoutInputs.ColumnDefinitions.Add (new ColumnDefinition { Width = 300 });
			layoutInputs.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (10, GridUnitType.Absolute) });
			layoutInputs.Children.Add (edtEMail, 1, 1);
			var btnstyle = new Style (typeof(Button)) {
				Setters = {
					new Setter () {
						Property = Button.BackgroundColorProperty,
						Value = Color.Blue.ToFormsColor ()
					},
					new Setter () {
						Property = Button.TextColorProperty,
						Value = Color.White
					},
					new Setter () {
						Property = Button.BorderRadiusProperty,
						Value = 6
					},
					new Setter () {
						Property = Button.HeightRequestProperty,
						Value = Device.OnPlatform(40,52,0)
					}
				},
			};
			var widthSetter = new Setter {
				Property = Button.WidthRequestProperty
			};
			Device.OnPlatform (iOS: () => {
				widthSetter.Value = 110;
			});
			btnstyle.Setters.Add (widthSetter);
			indicator = new ActivityIndicator {
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Color = Color.Black,
				IsVisible = false
			};
			Button btnOk = new Agent2GOButton () {
				Style = btnstyle,
				Text = app.language.BTN_SEND,
				HorizontalOptions = LayoutOptions.Center
			};
			btnOk.Clicked += BtnOk_Clicked;
			ScrollView scrollView = new ScrollView {  };
			var content = new StackLayout {
				VerticalOptions = LayoutOptions.StartAndExpand,
				Children = {
					layoutInputs,
					btnOk,
					lblRes,
					new Label {
						TextColor = Color.Gray.ToFormsColor (),
						Text = "v.2.0 - (c)Vendor Co.",
						HorizontalOptions = LayoutOptions.Fill,
						HorizontalTextAlignment = TextAlignment.Center,
					},
					new Label {
						TextColor = Color.Gray.ToFormsColor (),
						Text = "www.vendor.example",
						HorizontalOptions = LayoutOptions.Fill,
						HorizontalTextAlignment = TextAlignment.Center,
					},
					indicator
				}
			};
			scrollView.Content = content;
			Content = scrollView;
		}
		void BtnOk_Clicked (object sender, EventArgs e)
		{
			ShowInfo ("Kayıt Talebiniz Alınmıştır.");
			app.MainPage = new MasterAppPage ();
		}
	}
}
