/*
 * Builds a filter row for a list: a label on the left and a switch on the right, both driven by
 * bindings on the item. Turning the switch sends the item's index and new state to the app's
 * filter page through SetFlag.
 */
using System;

using Xamarin.Forms;
using Agent2GO.Helpers;
using Agent2GO.Data;

namespace Agent2GO.Templates
{
	public class MenuItemMapFilterTemplate : ViewCell
	{
		public MenuItemMapFilterTemplate ()
		{
			var stackLayout = new StackLayout {
			};
			var innerStack = new StackLayout { 
				Orientation = StackOrientation.Horizontal, 
				VerticalOptions = LayoutOptions.Center, 
				Padding = new Thickness (15, 0, 10, 0),
				Spacing = 6
			};

			var lblTitle = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = Device.OnPlatform<int> (12,12,12),
				HeightRequest=25
			};

			var sw = new Switch {
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
			};

			/* Lets Add our Innerstack to the main stacklayout */
			stackLayout.SetBinding (VisualElement.BackgroundColorProperty, "BackgroundColor");
			lblTitle.SetBinding (Label.TextProperty, "Title");
			lblTitle.SetBinding (Label.FontAttributesProperty, "FontAtt");
			lblTitle.SetBinding (Label.TextColorProperty, "TextColor");
			sw.SetBinding (Switch.IsToggledProperty, "IsSelected");
			// The item's Index is carried in the switch's ClassId string, so the Toggled handler
			// below can tell which filter changed.
			sw.SetBinding (Switch.ClassIdProperty, "Index");
			sw.SetBinding (Switch.IsVisibleProperty, "IsVisible");

			innerStack.Children.Add (lblTitle);
			innerStack.Children.Add (sw);
			stackLayout.Children.Add(innerStack);
			stackLayout.VerticalOptions = LayoutOptions.Center;

			/* Lets set the stacklayout to ViewCell main View */
			this.View = stackLayout;

			// ClassId is parsed back to an integer, so Index 3 arrives as "3" and calls SetFlag(3,
			// true) when switched on. Application.Current must be an Agent2GOApp with FilterPage
			// set.
			sw.Toggled += (object sender, ToggledEventArgs e) => 
			{
				((Application.Current as Agent2GOApp).FilterPage).SetFlag(Convert.ToInt32((sender as Switch).ClassId), e.Value);
			};
		}
	}
}
