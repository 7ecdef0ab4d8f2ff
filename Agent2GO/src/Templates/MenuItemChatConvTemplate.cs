/*
 * Builds the list cell for one chat message: the message text with a small grey time under it,
 * inside a shadowed frame. The text, time, bubble background colour and the frame's horizontal
 * options are bound to the item's Msg, Time, Color and HO properties, so each message item sets
 * its own colour and placement.
 */
using Xamarin.Forms;
using Agent2GO.Helpers;
using Agent2GO.Data;
using Color = Xamarin.Forms.Color;

namespace Agent2GO.Templates
{
	public class MenuItemChatConvTemplate : ViewCell
	{
		public MenuItemChatConvTemplate ()
		{
            var stackLayout = new StackLayout {Padding=new Thickness(5, 5, 5, 5), BackgroundColor=Color.Transparent };
            var innerStack = new StackLayout { Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.Center };

            var stackMsgContainer = new StackLayout { Orientation = StackOrientation.Vertical, Padding = new Thickness(5, 2, 5, 2) };

            var lblMsg = new Label { HorizontalOptions = LayoutOptions.Fill, TextColor = Color.Black, FontSize = 12 };
            var lblTime = new Label { HorizontalOptions = LayoutOptions.Fill, TextColor = Color.Gray, HorizontalTextAlignment = TextAlignment.End, FontSize = 7 };

            lblTime.SetBinding(Label.TextProperty, "Time");
            lblMsg.SetBinding(Label.TextProperty, "Msg");
            // The colour is bound on the inner container, not the frame, whose own background
            // stays transparent, so the bound colour is what shows as the bubble.
            stackMsgContainer.SetBinding(View.BackgroundColorProperty, "Color");

            /* Lets set out ViewCell property here  */
            innerStack.Orientation = StackOrientation.Horizontal;
            innerStack.VerticalOptions = LayoutOptions.Center;

            lblMsg.HorizontalOptions = LayoutOptions.Fill;

            lblMsg.TextColor = Color.Black;
            lblMsg.FontSize = 12;

            lblTime.TextColor = Color.Gray;
            lblTime.HorizontalOptions = LayoutOptions.Fill;
            lblTime.FontSize = 7;

            // The message is added before the time, so in this vertical container the time sits
            // beneath the text.
            stackMsgContainer.Children.Add(lblMsg);
            stackMsgContainer.Children.Add(lblTime);

            var msgFrame = new Frame
            {
                HasShadow = true,
                Padding = new Xamarin.Forms.Thickness(0,0,0,0),
                BackgroundColor = Color.Transparent,
                Content = stackMsgContainer
            };

            // HO must hold a LayoutOptions value for this binding to take effect on the frame.
            msgFrame.SetBinding(View.HorizontalOptionsProperty, "HO");

            innerStack.Children.Add(msgFrame);

            innerStack.BackgroundColor = Color.Transparent;

            /* Lets Add our Innerstack to the main stacklayout */
            stackLayout.Children.Add(innerStack);


            /* Lets set the stacklayout to ViewCell main View */
            this.View = stackLayout;


		}
	}
}
