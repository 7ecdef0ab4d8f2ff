/*
 * Builds a list cell for a chat summary: a round 42-unit avatar on the left, and beside it a bold
 * title with a right-aligned time on one row and a grey message preview below. The avatar, title,
 * time and preview are bound to the item's Avatar, Description, Add1 and Add2 properties. Tapping
 * the cell briefly flashes its background red and then restores the previous colour.
 */
using Xamarin.Forms;
using Agent2GO.Helpers;
using Agent2GO.Data;
using Color = Xamarin.Forms.Color;

namespace Agent2GO.Templates
{
	public class MenuItemChatTemplate : ViewCell
	{
		public MenuItemChatTemplate ()
		{
            // The CircleImage from the ImageCircle plugin draws the picture as a circle; the
            // border uses the app's own DarkGray converted to a Forms colour, and the fill stays
            // transparent, so only the image and its 1-unit ring show.
            Image avatar = new ImageCircle.Forms.Plugin.Abstractions.CircleImage
            {
                WidthRequest=42,HeightRequest=42,BorderColor=Agent2GO.Helpers.Color.DarkGray.ToFormsColor(),FillColor=Xamarin.Forms.Color.Transparent,BorderThickness=1
            };
            avatar.SetBinding(Image.SourceProperty, new Binding("Avatar"));

            var stackLayout = new StackLayout {Padding=new Thickness(10, 0, 0, 0)};
            var stackContainer = new StackLayout { Orientation = StackOrientation.Vertical,VerticalOptions = LayoutOptions.Fill };            
            var innerStack = new StackLayout { Orientation = StackOrientation.Vertical,VerticalOptions=LayoutOptions.Fill };
            var topInnerStack = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Fill};

            var lblTitle = new Label {HorizontalOptions = LayoutOptions.Fill,TextColor=Color.Black,FontAttributes=FontAttributes.Bold, FontSize=10 };
            var lblTime = new Label {HorizontalOptions=LayoutOptions.Fill, TextColor=Color.Gray,HorizontalTextAlignment=TextAlignment.End, FontSize=10 };

            // Requests a fixed height of 50 for the preview instead of letting it size to its
            // text.
            var lblMessage = new Label {HeightRequest=50, HorizontalOptions = LayoutOptions.Fill,TextColor=Color.Gray,VerticalOptions=LayoutOptions.Fill, FontSize=10 };
            lblTime.SetBinding(Label.TextProperty, "Add1");
            lblTitle.SetBinding(Label.TextProperty, "Description");
            lblMessage.SetBinding(Label.TextProperty, "Add2");

            /* Lets set the stack background color to see how it overrides the base ViewCell */
            stackLayout.BackgroundColor = Color.White;

            /* Lets set out ViewCell property here  */
            stackContainer.Orientation = StackOrientation.Vertical;
            stackContainer.VerticalOptions = LayoutOptions.Fill;
            // innerStack is horizontal, so the avatar and the text column sit side by side;
            // stackContainer stays vertical to put the title row above the preview.
            innerStack.Orientation = StackOrientation.Horizontal;
            innerStack.VerticalOptions = LayoutOptions.Fill;

            lblTime.HorizontalOptions = LayoutOptions.Fill;

            lblTitle.TextColor = Color.Black;
            lblTitle.FontAttributes = FontAttributes.Bold;
            lblTitle.FontSize = 10;

            lblMessage.TextColor = Color.Gray;
            lblMessage.HorizontalOptions = LayoutOptions.Fill;
            lblMessage.VerticalOptions = LayoutOptions.Fill;
            lblMessage.FontSize = 10;
            /* Lets Start adding the control in our Layout Container */
            innerStack.Children.Add(avatar);            
            topInnerStack.Children.Add(lblTitle);
            topInnerStack.Children.Add(lblTime);
            stackContainer.Children.Add(topInnerStack);
            stackContainer.Children.Add(lblMessage);
            innerStack.Children.Add(stackContainer);

            /* Lets Add our Innerstack to the main stacklayout */
            stackLayout.Children.Add(innerStack);

            /* Lets set the stacklayout to ViewCell main View */
            this.View = stackLayout;

            // Tap feedback: the current background (white, set above) is saved, replaced by red,
            // and put back after 200 ms. The await keeps the UI thread free during the pause.
            this.Tapped += async delegate {
                var color = this.View.BackgroundColor;
                this.View.BackgroundColor = Color.Red;
                await System.Threading.Tasks.Task.Delay(200);
                this.View.BackgroundColor = color;
            };

		}
	}
}
