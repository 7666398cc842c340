/*
 * Shows sample categories bound to a view model; tapping one pushes a page listing that category's
 * samples onto the navigation stack.
 */
using System;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class CategoriesListFlat : ContentPage
	{
		public CategoriesListFlat ()
		{
			InitializeComponent ();

			BindingContext = new SamplesViewModel (Navigation);
		}

		async void OnItemTapped(object sender, ItemTappedEventArgs e)
		{	
			// Uses the list's SelectedItem, not the event's item.
			var category = (SampleCategory)((ListView)sender).SelectedItem;

			await Navigation.PushAsync(GetPage(category));
		}

		public static Page GetPage (SampleCategory sampleCategory)
		{
			var list = new SamplesListFromCategory (sampleCategory);

			return list;
		}
	}
}
