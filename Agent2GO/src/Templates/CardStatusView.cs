/*
 * Fills a card's status strip with a single coloured box whose colour is chosen from the card's
 * status.
 */
using Agent2GO.Data;
using Xamarin.Forms;

namespace Agent2GO.Templates
{
    public class CardStatusView : ContentView
    {
        public CardStatusView(Card card)
        {
            // Fill on both axes makes the box cover the whole cell it is placed in.
            var box = new BoxView
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };

            // Alert, Completed and Unresolved map to their StyleKit colours, and any other status
            // falls back to the unresolved colour.
            switch (card.Status)
            {
                case CardStatus.Alert:
                    box.BackgroundColor = StyleKit.Status.AlertColor;
                    break;
                case CardStatus.Completed:
                    box.BackgroundColor = StyleKit.Status.CompletedColor;
                    break;
                case CardStatus.Unresolved:
                    box.BackgroundColor = StyleKit.Status.UnresolvedColor;
                    break;
                default:
                    box.BackgroundColor = StyleKit.Status.UnresolvedColor;
                    break;
            }

            Content = box;
    }

    }
}
