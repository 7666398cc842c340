/*
 * Builds a list row in code with a shaded icon strip on the left and two stacked labels on the
 * right. All of its text and the row color come from bindings, so it shows content only once its
 * binding context has Icon, Name, SamplesList and BackgroundColor.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public class CategoriesListItemTemplate : ContentView
	{
		public CategoriesListItemTemplate ()
		{
			BackgroundColor = Color.Black;

			// Root layout
			StackLayout root = new StackLayout ();
			// The root binds its color from the context and covers the view, so the black set
			// above shows only where that bound color is absent or transparent.
			root.SetBinding (BackgroundColorProperty, new Binding ("BackgroundColor"));

			root.Spacing = 20;
			root.HorizontalOptions = LayoutOptions.FillAndExpand;
			root.VerticalOptions = LayoutOptions.FillAndExpand;
			root.Orientation = StackOrientation.Horizontal;


			// Categories Icon

			Grid colorFilter = new Grid();
			// In ARGB hex, alpha 0x33 gives a light black wash that darkens whatever row color
			// lies beneath the strip.
			colorFilter.BackgroundColor = Color.FromHex("#33000000");
			colorFilter.WidthRequest = 80;
			colorFilter.HorizontalOptions = LayoutOptions.Start;
			colorFilter.VerticalOptions = LayoutOptions.FillAndExpand;

			Label icon = new Label ();
			icon.SetBinding (Label.TextProperty, new Binding ("Icon"));
			icon.FontSize = 40;
			// The "FontIcon" key must exist in the application resources, or this lookup throws
			// when the row is built.
			icon.Style = (Style)Application.Current.Resources ["FontIcon"];
			icon.Opacity = 0.2;
			icon.HorizontalOptions = LayoutOptions.Center;
			icon.VerticalOptions = LayoutOptions.Center;
			icon.TextColor = Color.White;

			colorFilter.Children.Add (icon);

			root.Children.Add (colorFilter);


			// Title and Total Samples
			StackLayout texts = new StackLayout ();
			texts.VerticalOptions = LayoutOptions.Center;
			texts.Spacing = 2;

			// Title
			Label title = new Label ();
			title.SetBinding (Label.TextProperty, new Binding ("Name"));
			title.TextColor = Color.White;
			texts.Children.Add (title);

			// Total Samples
			Label total = new Label ();
			// The path reads Count through SamplesList, and F0 drops decimals, so 12 items shows
			// "12 screens".
			total.SetBinding (Label.TextProperty, new Binding ("SamplesList.Count", stringFormat : "{0:F0} screens"));
			total.FontAttributes = FontAttributes.Italic;
			total.TextColor = Color.White;
			total.FontSize = 14;
			total.Opacity = 0.5f;
			texts.Children.Add (total);
			
			root.Children.Add (texts);
			Content = root;
		}
	}
}
