/*
 * Renders a footer cell on the card footer background, with a 16 by 16 icon followed by a small
 * bold light label and 5 units of padding.
 */
using Xamarin.Forms;

namespace Agent2GO.Templates
{
    public class IconLabelView : ContentView
    {
        public IconLabelView(FileImageSource source, string text)
        {
            this.BackgroundColor = StyleKit.CardFooterBackgroundColor;

            var label = new Label()
            {
                Text = text,
                FontSize = 9,
                FontAttributes = FontAttributes.Bold,
                TextColor = StyleKit.LightTextColor
            };

            // StartAndExpand lets the icon and label take the spare width while staying aligned to
            // the start of the row.
            var statusInfo = new StackLayout
            {
                Padding = new Thickness(5),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Children = { new Image { Source = source, HeightRequest = 16, WidthRequest = 16 }, label }
            };

            Content = statusInfo;
        }

    }
}
