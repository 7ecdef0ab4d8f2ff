/*
 * Builds a card's text area on white, stacking a title, a description and a due-date and duration
 * row with no spacing and 10 units of left padding.
 */
using Agent2GO.Data;
using Xamarin.Forms;

namespace Agent2GO.Templates { 
    public class CardDetailsView : ContentView
    {
        public CardDetailsView(Card card)
        {
            this.BackgroundColor = Color.White;


            // Titles longer than 35 characters are cut to 33 plus "..", so a 40-character title
            // becomes 35 characters, and shorter titles show whole. Title must not be null.
            var titleLabel = new Label
            {
                FormattedText = card.Title.Length > 35 ? card.Title.Substring(0, 33) + ".." : card.Title,
                FontSize = 15,
                TextColor = StyleKit.LightTextColor
            };
            var descriptionLabel = new Label
            {
                FormattedText = card.Description,
                FontSize = 10,
                TextColor = StyleKit.LightTextColor
            };

            var stackLayout=new StackLayout {
                Spacing = 0,
                Padding = new Thickness(10,0,0,0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { titleLabel, descriptionLabel, new DateTimeView(card) }
            };

            Content = stackLayout;
        }
    }
}
