/*
 * Shows a 10 by 10 cog icon centred on the card footer background; it takes no input and attaches
 * no tap handling.
 */
using Xamarin.Forms;
using Agent2GO.Templates;

namespace Agent2GO.Templates
{
	public class ConfigIconView : ContentView
	{
		public ConfigIconView ()
		{

	        this.BackgroundColor = StyleKit.CardFooterBackgroundColor;

                var image = new Image
                    {
                        VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.Center,
			HeightRequest=10,
			WidthRequest=10,
                        Source = StyleKit.Icons.Cog
                        
                    };

	this.Content = image;

	
	
		}
	}
}
