using System.Threading.Tasks;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// What every walkthrough step shows: a background image, a text, an icon colour and a button.
	/// </summary>
	public class WalkthroughStep : ContentPage
	{
		public static readonly BindableProperty StepBackgroundImageProperty =
			BindableProperty.Create(nameof(StepBackgroundImage), typeof(ImageSource), typeof(WalkthroughStep), null);

		public static readonly BindableProperty TextProperty =
			BindableProperty.Create(nameof(Text), typeof(string), typeof(WalkthroughStep), null);

		public static readonly BindableProperty IconColorProperty =
			BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(WalkthroughStep), Color.White);

		public static readonly BindableProperty ButtonTextProperty =
			BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(WalkthroughStep), null);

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

		/// <summary>
		/// Fades the step in; the carousel calls it when the step becomes current.
		/// </summary>
		public async Task AnimateIn()
		{
			Content.Opacity = 0;
			await Content.FadeTo(1, 300);
		}
	}
}
