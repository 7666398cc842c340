using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using UXDivers.Norvivo.Shared;

namespace UXDivers.Norvivo.Mirimex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WalkthroughVariant : CarouselPage
	{
		public WalkthroughVariant()
		{
			InitializeComponent ();

			NavigationPage.SetHasNavigationBar(this, false);
		}

		/// <summary>
		/// Move the carousel to the next page, or close it when on the last page
		/// </summary>
		public void GoToStep()
		{
			var curIndex = Children.IndexOf(CurrentPage);
			var appIndex = 0;

			if (curIndex < Children.Count - 1)
			{
				appIndex = curIndex + 1;

				SelectedItem = Children[appIndex];
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// Close this instance.
		/// </summary>
		public async void Close()
		{
			// Pops the top modal page, so this walkthrough must have been pushed modally.
			await Navigation.PopModalAsync();

		}

		protected async override void OnCurrentPageChanged()
		{
			//call base implementation
			base.OnCurrentPageChanged();

			// Every child must be a WalkthroughVariantStepItemTemplate; any other page type makes
			// this cast throw.
			var page = (WalkthroughVariantStepItemTemplate) CurrentPage;

			await page.AnimateIn ();
		}
	}
}
