/*
 * Shows the exhibitor posts that ExhibitorData loads and opens an article view for a tapped post.
 * The constructor reads the shared MessageManager and starts a refresh only when offline mode is
 * on. Pull-to-refresh also calls RefreshItems, which awaits loadData and then binds the list to
 * ExhibitorData.myPosts. loadData keeps a loading dialog up around LoadExhibitor and hides the
 * busy indicator only when that call returns true.
 */
using Acr.UserDialogs;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
    public partial class ExhibitorList : ContentPage
    {
       /// <summary>
       /// Shared manager taken from MessageManager.DefaultManager; this page reads only its
       /// IsOfflineEnabled flag.
       /// </summary>
       MessageManager manager;
        public ExhibitorList()
        {    
              InitializeComponent();  
              manager = MessageManager.DefaultManager;
              // With offline mode off, nothing loads here, and the list stays empty until a
              // pull-to-refresh.
              if (manager.IsOfflineEnabled)
                  RefreshItems(true, true);       
        }

        async Task RefreshItems(bool showActivityIndicator, bool syncItems)
        {
            await loadData(syncItems);
            // ItemsSource is set only after loading finishes, so the list shows whatever
            // ExhibitorData.myPosts holds at that point.
            listViewExhibitors.ItemsSource = ExhibitorData.myPosts;
        }

        public async Task loadData(bool syncitems)
        {
            DialogService.ShowLoading();
            try
            {
                bool posts = await ExhibitorData.LoadExhibitor(syncitems);
                // When LoadExhibitor returns false, BusyIndicator keeps running and stays visible.
                if (posts == true)
                {
                    BusyIndicator.IsRunning = false;
                    BusyIndicator.IsVisible = false;
                }
            }
            finally
            {
                // This runs whatever the result is, even if LoadExhibitor throws.
                DialogService.HideLoading();
            }
        }
        public async void OnRefreshing(object sender, EventArgs e)
        {
            ListView lv = sender as ListView;
            try
            {
                // A loading error is shown as an alert here, and EndRefresh in finally stops the
                // spinner in either case.
                await RefreshItems(false, true);
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", String.Format("Unable to get new data: {0}", ex.Message), "OK");
            }
            finally
            {
                lv.EndRefresh();
            }
        }

        async void OnItemTapped(object sender, EventArgs e)
        {
            object selectedItem = ((ListView)sender).SelectedItem;
            // The selected item must be a Post, because any other type makes this cast throw.
            var s = (Post)selectedItem;
            var articleView = new ArticleView(new ArticleViewModel(s));           
            await Navigation.PushAsync(articleView);
        }

        
    }
}
