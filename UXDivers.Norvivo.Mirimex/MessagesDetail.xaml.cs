/*
 * Shows a list of messages that the caller passes in and handles the list's gestures. Both context
 * actions only show an alert that names the item's CommandParameter. A tap pops the page off the
 * navigation stack, and pull-to-refresh ends at once without reloading anything. animateIn rotates
 * a view around its Y axis over a fixed duration.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;


namespace UXDivers.Norvivo.Mirimex
{
    public partial class MessagesDetail : ContentPage
    {
        public MessagesDetail(List<Message> messageItem)
        {
            InitializeComponent();
            // The caller's List becomes the ItemsSource. A List raises no change notifications, so
            // later edits to it do not show up on their own.
            listViewMessages.ItemsSource = messageItem;
        }

        public void OnMore(object sender, EventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            // DisplayAlert is not awaited, so the handler returns while the alert is still open.
            DisplayAlert("More Context Action", item.CommandParameter + " more context action", "OK");
        }

        public void OnDelete(object sender, EventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            DisplayAlert("Delete Context Action", item.CommandParameter + " delete context action", "OK");
        }

        public void OnItemTapped(object sender, EventArgs e)
        {
            ListView lv = sender as ListView;

            var selectedItem = lv.SelectedItem;

            // The as casts give null for an item that is not a Message, and this line then throws.
            string from = (selectedItem as Message).From.Name;
            string messageID = (selectedItem as Message).MessageID;

            // The lists push this page onto their navigation stack, so a tap goes back to the list.
            Navigation.PopAsync();
        }

        public void OnRefreshing(object sender, EventArgs e)
        {
            ListView lv = sender as ListView;

            // Ends the refresh animation straight away and leaves the items as they are.
            lv.EndRefresh();
        }

        public void animateIn(View uiElement)
        {
            animateItem(uiElement, 10500);
        }

        private void animateItem(View uiElement, uint duration)
        {
            // The duration is in milliseconds, so animateIn runs this rotation over 10500 ms,
            // about ten and a half seconds.
            uiElement.RotateYTo(99, duration, Easing.SinInOut);
        }

    }

}
