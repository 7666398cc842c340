/*
 * Turns four labels into tap targets that pass a fixed mailto or tel URI to Device.OpenUri, so the
 * platform opens its mail or phone app; all wiring happens once in the constructor.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class ContactUs : ContentPage
	{
		public ContactUs()
		{
			// Must run first, since it creates the named labels used below.
			InitializeComponent();

			// Top padding is 20 on iOS only and 0 elsewhere.
			Padding = new Thickness(0, Device.OnPlatform(20, 0, 0), 0, 0);

			var lblFirstEmailTap = new TapGestureRecognizer
			{
				Command = new Command(() => Device.OpenUri(new System.Uri("mailto:conference@events.example"))),
			};
			lblFirstEmail.GestureRecognizers.Add(lblFirstEmailTap);

			var lblFirstCellTap = new TapGestureRecognizer
			{
				Command = new Command(() => Device.OpenUri(new System.Uri("tel:0835550101"))),
			};
			lblFirstCell.GestureRecognizers.Add(lblFirstCellTap);

			var lblSecondEmailTap = new TapGestureRecognizer
			{
				Command = new Command(() => Device.OpenUri(new System.Uri("mailto:john.sample@vendor.example"))),
			};
			lblSecondEmail.GestureRecognizers.Add(lblSecondEmailTap);

			var lblSecondCellTap = new TapGestureRecognizer
			{
				Command = new Command(() => Device.OpenUri(new System.Uri("tel:0825550102"))),
			};
			lblSecondCell.GestureRecognizers.Add(lblSecondCellTap);
		}
	}
}
