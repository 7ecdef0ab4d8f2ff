/*
 * Draws one tile of the card pages' FlowListView grids: a MapPin's Title as white text over a
 * block coloured by its DefaultPinColor, with its Avatar image, loaded from a URI, in the
 * bottom-right corner.
 */
using Xamarin.Forms;
using Agent2GO.Data;
using DLToolkit.Forms.Controls;

namespace Agent2GO.Pages
{
	public class PoiListTemplate : FlowViewCell
	{
		public PoiListTemplate()
		{
			StackLayout vs = new StackLayout();
			Label lblTitle = new Label {
				TextColor=Color.White,
				FontSize=Device.OnPlatform(14,14,14),
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.Fill
			};
			lblTitle.SetBinding<MapPin>(Label.TextProperty, v => v.Title);
			// With caching off, the avatar is fetched from its URI again each time a tile binds.
			UriImageSource avatarSource = new UriImageSource {
				CachingEnabled = false,
			};
			avatarSource.SetBinding<MapPin>(UriImageSource.UriProperty, v => v.Avatar);
			StackLayout content = new StackLayout() {
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(10, 0, 0, 0),
				Spacing = 16,
				Children = {
					lblTitle,
					new StackLayout{
						VerticalOptions=LayoutOptions.End,
						HorizontalOptions =LayoutOptions.End,
						Padding = new Thickness (0, 0, 4, 4),
						Children = {
							new Image {
								Source = avatarSource
								,VerticalOptions = LayoutOptions.End,HorizontalOptions =LayoutOptions.End,WidthRequest=38,HeightRequest=38
							}
						}
					},
				}
			};
			// The background binds on the inner layout, while the outer layout stays transparent
			// with 6-unit padding. This leaves a visible gap between neighbouring tiles.
			content.SetBinding<MapPin>(View.BackgroundColorProperty, v => v.DefaultPinColor);
			vs.BackgroundColor = Color.Transparent;
			vs.Children.Add(content);
			vs.Padding = new Thickness(6, 6, 6, 6);
			vs.HorizontalOptions = LayoutOptions.FillAndExpand;
			vs.VerticalOptions = LayoutOptions.Fill;
			Content = vs;
		}
	}
}
