using System;

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// One step of the Walkthrough; its button moves the carousel on.
	/// </summary>
	public partial class WalkthroughStepItemTemplate : WalkthroughStep
	{
		public WalkthroughStepItemTemplate()
		{
			InitializeComponent();
		}

		void OnButtonClicked(object sender, EventArgs e)
		{
			((Walkthrough)Parent).GoToStep();
		}
	}
}
