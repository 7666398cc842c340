/*
 * Lists one category's samples by name. A tap creates that sample's page by reflection and pushes
 * it, modally when the sample asks for it.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// The screens of one menu category; a tap opens the screen.
	/// </summary>
	public class SamplesListFromCategory : ContentPage
	{
		public SamplesListFromCategory(SampleCategory category)
		{
			Title = category.Name;

			var list = new ListView
			{
				ItemsSource = category.SamplesList,
				ItemTemplate = new DataTemplate(typeof(TextCell))
			};
			// The binding is set on the template, so each TextCell it creates shows its Sample's
			// Name.
			list.ItemTemplate.SetBinding(TextCell.TextProperty, "Name");
			list.ItemTapped += OnItemTapped;
			Content = list;
		}

		async void OnItemTapped(object sender, ItemTappedEventArgs e)
		{
			var sample = (Sample)e.Item;
			// Throws if PageType has no public parameterless constructor or is not a Page.
			var page = (Page)Activator.CreateInstance(sample.PageType);

			if (sample.IsModal)
			{
				await Navigation.PushModalAsync(page);
			}
			else
			{
				await Navigation.PushAsync(page);
			}
		}

		public static Task NavigateToCategory(SampleCategory category, INavigation navigation)
		{
			return navigation.PushAsync(new SamplesListFromCategory(category));
		}
	}
}
