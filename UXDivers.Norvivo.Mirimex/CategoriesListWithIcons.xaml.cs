/*
 * Shows sample categories through a view model that gets this page's navigation, and opens the
 * category whose list item is tapped.
 */
using System;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
    public partial class CategoriesListWithIcons : ContentPage
    {
        public CategoriesListWithIcons()
        {
            InitializeComponent();

            BindingContext = new SamplesViewModel(Navigation);
        }

        async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            object item = ((ListView)sender).SelectedItem;

            // The cast throws if the selected item is not a SampleCategory.
            SampleCategory category = (SampleCategory)item;

            await SamplesListFromCategory.NavigateToCategory(category, Navigation);
        }

    }
}
