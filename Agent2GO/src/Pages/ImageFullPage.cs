/*
 * Displays an image from raw bytes so that it fills the page. When opened from an AddDutyPage or
 * AddWallCommentPage, it adds a delete button that tells that page to drop its picture and then
 * pops back to it.
 */
using Xamarin.Forms;
using Agent2GO.Templates;
using System.IO;

namespace Agent2GO.Pages
{
    public class ImageFullPage : Agent2GOPage
    {

        public ImageFullPage(byte[] data, Agent2GOPage page)
        {
            var layout = new StackLayout();

            layout.Children.Add(new Image()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Source = ImageSource.FromStream(() => new MemoryStream(data))
            });


            Content = layout;

            if (page is AddDutyPage || page is AddWallCommentPage)
            {
                ToolbarItems.Add(new ToolbarItem("btndel", "ico_del.png", () =>
                {
                    if (page is AddDutyPage)
                    {
                        (page as AddDutyPage).DeletePic();

                        (Application.Current as Agent2GOApp).MasterPage.Detail.Navigation.PopAsync();
                    }
                    else if (page is AddWallCommentPage)
                    {
                        (page as AddWallCommentPage).DeletePic();

                        (Application.Current as Agent2GOApp).MasterPage.Detail.Navigation.PopAsync();
                    }
                }));
            }
        }
    }
}
