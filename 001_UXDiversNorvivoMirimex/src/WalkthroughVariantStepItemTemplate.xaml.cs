using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// One step of the WalkthroughVariant, with a header and an icon glyph; its button moves the
	/// carousel on.
	/// </summary>
	public partial class WalkthroughVariantStepItemTemplate : ContentPage
	{
		public static readonly BindableProperty StepBackgroundImageProperty =
			BindableProperty.Create(nameof(StepBackgroundImage), typeof(ImageSource), typeof(WalkthroughVariantStepItemTemplate), null);

		public static readonly BindableProperty HeaderProperty =
			BindableProperty.Create(nameof(Header), typeof(string), typeof(WalkthroughVariantStepItemTemplate), null);

		public static readonly BindableProperty TextProperty =
			BindableProperty.Create(nameof(Text), typeof(string), typeof(WalkthroughVariantStepItemTemplate), null);

		public static readonly BindableProperty IconTextProperty =
			BindableProperty.Create(nameof(IconText), typeof(string), typeof(WalkthroughVariantStepItemTemplate), null);

		public static readonly BindableProperty IconColorProperty =
			BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(WalkthroughVariantStepItemTemplate), Color.White);

		public static readonly BindableProperty ButtonTextProperty =
			BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(WalkthroughVariantStepItemTemplate), null);

		public static readonly BindableProperty ButtonBackgroundColorProperty =
			BindableProperty.Create(nameof(ButtonBackgroundColor), typeof(Color), typeof(WalkthroughVariantStepItemTemplate), Color.Default);

		public WalkthroughVariantStepItemTemplate()
		{
			InitializeComponent();
		}

		public ImageSource StepBackgroundImage
		{
			get { return (ImageSource)GetValue(StepBackgroundImageProperty); }
			set { SetValue(StepBackgroundImageProperty, value); }
		}

		public string Header
		{
			get { return (string)GetValue(HeaderProperty); }
			set { SetValue(HeaderProperty, value); }
		}

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public string IconText
		{
			get { return (string)GetValue(IconTextProperty); }
			set { SetValue(IconTextProperty, value); }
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

		public Color ButtonBackgroundColor
		{
			get { return (Color)GetValue(ButtonBackgroundColorProperty); }
			set { SetValue(ButtonBackgroundColorProperty, value); }
		}

		public async Task AnimateIn()
		{
			content.Opacity = 0;
			await content.FadeTo(1, 300);
		}

		void OnButtonClicked(object sender, EventArgs e)
		{
			((WalkthroughVariant)Parent).GoToStep();
		}
	}
}
