using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// One step of the Walkthrough; its button moves the carousel on.
	/// </summary>
	public partial class WalkthroughStepItemTemplate : ContentPage
	{
		public static readonly BindableProperty StepBackgroundImageProperty =
			BindableProperty.Create(nameof(StepBackgroundImage), typeof(ImageSource), typeof(WalkthroughStepItemTemplate), null);

		public static readonly BindableProperty TextProperty =
			BindableProperty.Create(nameof(Text), typeof(string), typeof(WalkthroughStepItemTemplate), null);

		public static readonly BindableProperty IconColorProperty =
			BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(WalkthroughStepItemTemplate), Color.White);

		public static readonly BindableProperty ButtonTextProperty =
			BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(WalkthroughStepItemTemplate), null);

		public WalkthroughStepItemTemplate()
		{
			InitializeComponent();
		}

		public ImageSource StepBackgroundImage
		{
			get { return (ImageSource)GetValue(StepBackgroundImageProperty); }
			set { SetValue(StepBackgroundImageProperty, value); }
		}

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public Color IconColor
		{
			get { return (Color)GetValue(IconColorProperty); }
			set { SetValue(IconColorProperty, value); }
		}

		public string ButtonText
		{
			get { return (string)GetValue(ButtonTextProperty); }
			set { SetValue(ButtonTextProperty, value); }
		}

		public async Task AnimateIn()
		{
			content.Opacity = 0;
			await content.FadeTo(1, 300);
		}

		void OnButtonClicked(object sender, EventArgs e)
		{
			((Walkthrough)Parent).GoToStep();
		}
	}
}
