/*
 * Assembles a duty card as a two-row, four-column grid whose 1-unit gaps over the border colour
 * draw the divider lines. When the card is editable, tapping its button shows a loading mask and
 * fetches the duty on a background task. Alert cards then open the duty page and other cards open
 * the reply page in the master page's detail area, after which the mask is hidden.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Agent2GO;
using Agent2GO.Data;
using Agent2GO.Pages;
using Agent2GO.Templates;
using Xamarin.Forms;

namespace Agent2GO.Templates
{
    public class CardView : ContentView
    {
        public CardView(Card card,bool isEditable)
        {
            Grid grid = new Grid()
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = StyleKit.CardBorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand
            };


            // Rows are 70 high for details and 30 for the footer; columns are 4 for the status
            // strip, the remaining width for the label, then 50 and 100.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(70, GridUnitType.Absolute) });

            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30, GridUnitType.Absolute) });

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Absolute) });

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Absolute) });

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Absolute) });



            // Spans are given as left, right, top, bottom with right and bottom exclusive: the
            // strip covers column 0 in both rows and the details cover columns 1 to 3 of row 0.
            grid.Children.Add(new CardStatusView(card), 0, 1, 0, 2);
            grid.Children.Add(new CardDetailsView(card), 1, 4, 0, 1);
            // The status label sits at column 1, row 1; column 2 of the footer stays empty.
            grid.Children.Add(new IconLabelView(card.StatusMessageFileSource, card.StatusMessage), 1, 1);

            var btnStyle = new Style(typeof(Button))
            .Set(Button.BorderRadiusProperty, 1);

            Button button = new Agent2GOButton()
            {
                Style = btnStyle,
                TextColor = Color.White,
                BackgroundColor = card.Status == CardStatus.Alert ? StyleKit.Status.AlertColor : card.Status == CardStatus.Completed ? StyleKit.Status.CompletedColor : StyleKit.Status.UnresolvedColor,

                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HeightRequest = 32,

                Text = card.Status == CardStatus.Alert ? "Görev Kartı" : card.ActionMessage,
                FontSize = 11,
                FontAttributes = FontAttributes.Bold

            };

            if (isEditable)
            {
                button.Clicked += (s, e) =>
                {
                    UserDialogs.Instance.ShowLoading((Application.Current as Agent2GOApp).language.MSG_LOADING, MaskType.Black);

                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            if (Agent2GOApp.ServiceManager.IsServiceAvailable())
                            {
                                // The cId and uId application properties must already hold ints,
                                // or the cast throws into the catch below.
                                var duty = Agent2GOApp.ServiceManager.GetDuty((int)(Application.Current as Agent2GOApp).Properties["cId"], (int)(Application.Current as Agent2GOApp).Properties["uId"], card.Id);

                                // Pages are created and opened on the main thread because this
                                // code runs on a pool thread; a null duty opens nothing.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    if (duty != null)
                                    {
                                        if (card.Status == CardStatus.Alert)
                                        {
                                            (Application.Current as Agent2GOApp).MasterPage.OpenDetailPage(new AddDutyPage(duty.IsMerch, duty.RecId, card.Id, duty));
                                            // Returning here keeps alert cards from also opening
                                            // the reply page.
                                            return;
                                        }

                                        (Application.Current as Agent2GOApp).MasterPage.OpenDetailPage(new DutyReplyPage(duty));
                                    }
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            Device.BeginInvokeOnMainThread(() => (Application.Current as Agent2GOApp).MasterPage.ShowError(ex.Message));
                        }

                        // This runs after success, after an unavailable service and after a caught
                        // error, so the mask is hidden in each case.
                        Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
                    });
                };
            }
    

            grid.Children.Add(button, 3, 1);
          
            Content = grid;
        }
    }
    
}
