/*
 * Builds a list cell for a search result: a round avatar beside a column that holds the title with
 * a grey distance text under it. The row requests a height of 80 and takes its background from the
 * item's BackColor. When tapped, it flashes red for a moment before going back to that colour.
 */
using Xamarin.Forms;
using Agent2GO.Helpers;
using Agent2GO.Data;
using Color = Xamarin.Forms.Color;

namespace Agent2GO.Templates
{
	public class MenuItemPointSearchTemplate : ViewCell
	{
		public MenuItemPointSearchTemplate ()
		{
            // A 42-unit circular avatar with a thin dark-grey ring and a transparent fill, its
            // image bound to the item's Avatar.
            Image avatar = new ImageCircle.Forms.Plugin.Abstractions.CircleImage
            {
                WidthRequest=42,HeightRequest=42,BorderColor=Agent2GO.Helpers.Color.DarkGray.ToFormsColor(),FillColor=Xamarin.Forms.Color.Transparent,BorderThickness=1
            };
            avatar.SetBinding(Image.SourceProperty, new Binding("Avatar"));

            var stackLayout = new StackLayout { HeightRequest=80 };
            var stackContainer = new StackLayout { Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.Start };
            // Horizontal, so the avatar and the text column sit side by side; the 10-unit left
            // padding keeps the avatar off the cell edge.
            var innerStack = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Start, Padding=new Thickness(10, 0, 0, 0) };
            var topInnerStack = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Start };

            var lblTitle = new Label { HorizontalOptions = LayoutOptions.Fill, VerticalOptions=LayoutOptions.CenterAndExpand, VerticalTextAlignment=TextAlignment.Center, FontSize=12,TextColor=Color.Black};
            var lblDistance = new Label { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center, TextColor = Color.Gray, FontSize = 11};
            lblTitle.SetBinding(Label.TextProperty, "Title");
            // DistanceStr is bound directly as text, so the item supplies the distance already
            // formatted.
            lblDistance.SetBinding(Label.TextProperty, "DistanceStr");
            stackLayout.SetBinding(VisualElement.BackgroundColorProperty, "BackColor");            

            topInnerStack.Children.Add(lblTitle);
            innerStack.Children.Add(avatar);
            stackContainer.Children.Add(topInnerStack);
            stackContainer.Children.Add(lblDistance);
            innerStack.Children.Add(stackContainer);

            /* Lets Add our Innerstack to the main stacklayout */
            stackLayout.Children.Add(innerStack);

            /* Lets set the stacklayout to ViewCell main View */
            this.View = stackLayout;

            // The colour saved here is the bound BackColor in effect at tap time, and it is
            // restored after the 200 ms red flash.
            this.Tapped += async delegate {
                var color = this.View.BackgroundColor;
                this.View.BackgroundColor = Color.Red;
                await System.Threading.Tasks.Task.Delay(200);
                this.View.BackgroundColor = color;
            };

		}
	}
}
