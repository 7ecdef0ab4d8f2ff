/*
 * List cell for a menu entry: a 22 by 22 icon bound to ImageName and a dark grey title bound to
 * Title. They sit in a horizontal row 36 units apart with 10 units of left padding.
 */
using Xamarin.Forms;

namespace Agent2GO.Templates
{
    public class MenuItemTemplate : ViewCell
    {
        public MenuItemTemplate()
        {
            var image = new Image();
            var cellLayout = new StackLayout();

            var titleLabel = new Label
            {
                TextColor = Helpers.Color.DarkGray.ToFormsColor(),
                FontSize = Device.OnPlatform(15,15,15)
            };
            // Bindings resolve against the cell's BindingContext, so menu items need Title and
            // ImageName properties.
            titleLabel.SetBinding(Label.TextProperty, "Title");

            var stackLayoutMenu =
                new StackLayout
                {
                    Padding = new Thickness(10, 0, 0, 0),
                    Spacing = 36,
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center,
                    Children =
                    {
                        image,
                        titleLabel
                    }
                };

            image.SetBinding(Image.SourceProperty, "ImageName");
            image.WidthRequest = 22;
            image.HeightRequest = 22;

            cellLayout.BackgroundColor = Color.Transparent;
            cellLayout.Children.Add(stackLayoutMenu);
            cellLayout.VerticalOptions = LayoutOptions.Center;

            View = cellLayout;

        }
    }
}
