/*
 * Shows a feed of posts bound to a new PostsViewModel and, when a list row is tapped, pushes an
 * ArticleView for that post onto the navigation stack.
 */
using System;
using Xamarin.Forms;

using UXDivers.Norvivo.Shared;

namespace UXDivers.Norvivo.Mirimex
{
    public partial class ArticlesFeed : ContentPage
    {
        public ArticlesFeed()
        {
            InitializeComponent();
            BindingContext = new PostsViewModel();
        }

        async void OnItemTapped(object sender, EventArgs e) 
        { 
            var selectedItem = ((ListView)sender).SelectedItem; 
            // The cast expects the list's items to be Post objects.
            var item = (Post)selectedItem;
            var view = new ArticleView(new ArticleViewModel(item));

            await Navigation.PushAsync(view); 
        } 

    }
}
