/*
 * A Xamarin.Forms page whose list binds to a SamplesViewModel given this page's navigation, and
 * where tapping a category pushes that category's sample list page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Norvivo.Mirimex {
    public partial class CategoriesListWithImages : ContentPage {

        public CategoriesListWithImages() {
            InitializeComponent ();
           
            BindingContext= new SamplesViewModel(Navigation);
        }



        async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast requires every list item to be a SampleCategory.
            var sampleCategory = (SampleCategory)((ListView)sender).SelectedItem;

            await Navigation.PushAsync(GetPage(sampleCategory));
        }
       

        public static Page GetPage(SampleCategory sampleCategory)
        {
            
            return new SamplesListFromCategory(sampleCategory);
        }
	}
}
