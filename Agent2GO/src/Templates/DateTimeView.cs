 /*
  * Shows a compact horizontal row for a card: a calendar icon with the due date, a transparent
  * spacer 20 wide, then a clock icon with the duration value. Shared styles built with the Set
  * extension keep labels small and grey and icons 10 by 10, with everything centred vertically.
  */
 using Agent2GO.Data;
 using Xamarin.Forms;

namespace Agent2GO.Templates {
    public class DateTimeView : ContentView
    {
        public DateTimeView(Card card)
        {
            var labelStyle = new Style(typeof(Label))
                .Set(Label.FontSizeProperty, 8)
                .Set(Label.TextColorProperty, StyleKit.MediumGrey)
                .Set(VerticalOptionsProperty, LayoutOptions.Center);

            var imageStyle = new Style(typeof(Image))
                .Set(Image.HeightRequestProperty, 10)
                .Set(Image.WidthRequestProperty, 10)
                .Set(VerticalOptionsProperty, LayoutOptions.Center);

       

            var stackLayout = new StackLayout
            {
                VerticalOptions =LayoutOptions.Center,
                HeightRequest=20,
                Padding = new Thickness(0),
                Orientation = StackOrientation.Horizontal,
                Children = {
                    new Image { Style = imageStyle, Source = StyleKit.Icons.SmallCalendar },
                    new Label{  Text = $"{card.DueDate:dd.MM.yyyy}", Style = labelStyle },
                    new BoxView{ Color = Color.Transparent, WidthRequest=20 },
                    new Image { Style = imageStyle, Source = StyleKit.Icons.SmallClock },
                    new Label { Text = card.DirationInMinutes.ToString(), Style = labelStyle }

                }
            };

            Content = stackLayout;
        }
    }
}
