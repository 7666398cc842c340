using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class Walkthrough : CarouselPage
	{
		public Walkthrough()
		{			
			InitializeComponent();

			NavigationPage.SetHasNavigationBar(this, false);
		}

		/// <summary>
		/// Navigate to the next step of the wakthrough process
		/// </summary>
		public void GoToStep()
		{
			var index = this.Children.IndexOf(this.CurrentPage);

			var next = 0;
			
			// On the last page the button closes the carousel instead of advancing.
			if (index < this.Children.Count - 1)
			{
				next = index + 1;
				this.SelectedItem = Children[next];
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// Closes the Walkthrough. It will only work if the Walkthrough was called modally (PushModalAsync).
		/// </summary>
		public async void Close()
		{
			await Navigation.PopModalAsync();
		}	

		protected override async void OnCurrentPageChanged()
		{
			base.OnCurrentPageChanged();
						
			// Every child page must be a WalkthroughStepItemTemplate; any other page type makes
			// this cast throw.
			var currentStep = (WalkthroughStepItemTemplate)CurrentPage;

			await currentStep.AnimateIn();			
		}

    }
}
