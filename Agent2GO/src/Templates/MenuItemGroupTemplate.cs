/*
 * Group header cell for the menu: a bold dark grey label bound to LongName, centred horizontally
 * on a white background.
 */
using Xamarin.Forms;

namespace Agent2GO.Templates
{
    public class MenuItemGroupTemplate : ViewCell
    {
        public MenuItemGroupTemplate()
        {
            var cellLayout = new StackLayout();

            var nameLabel = new Label
            {
                TextColor = Helpers.Color.DarkGray.ToFormsColor(),
                FontAttributes=FontAttributes.Bold,
                FontSize = Device.OnPlatform(15,15,15)
            };
            // The group object set as BindingContext needs a LongName property, or the label stays
            // empty.
            nameLabel.SetBinding(Label.TextProperty, "LongName");

            // Centring the inner row horizontally places the name in the middle of the header.
            var stackLayoutMenu =
                new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Children =
                    {
                        nameLabel
                    }
                };

            cellLayout.BackgroundColor = Helpers.Color.White;

            cellLayout.Children.Add(stackLayoutMenu);
            cellLayout.VerticalOptions = LayoutOptions.Center;

            View = cellLayout;

        }
    }
}
