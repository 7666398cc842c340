/*
 * A walkthrough step for WalkthroughVariant that adds bindable header text, icon text and a button
 * colour to what WalkthroughStep already carries. Clicking its button tells the parent
 * WalkthroughVariant to move to a step.
 */
using System;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// One step of the WalkthroughVariant, with a header, an icon glyph and a button colour; its button
	/// moves the carousel on.
	/// </summary>
	public partial class WalkthroughVariantStepItemTemplate : WalkthroughStep
	{
		public static readonly BindableProperty HeaderProperty =
			BindableProperty.Create(nameof(Header), typeof(string), typeof(WalkthroughVariantStepItemTemplate), null);

		public static readonly BindableProperty IconTextProperty =
			BindableProperty.Create(nameof(IconText), typeof(string), typeof(WalkthroughVariantStepItemTemplate), null);

		/// <summary>
		/// Defaults to Color.Default, which means no colour has been chosen, until a step sets one.
		/// </summary>
		public static readonly BindableProperty ButtonBackgroundColorProperty =
			BindableProperty.Create(nameof(ButtonBackgroundColor), typeof(Color), typeof(WalkthroughVariantStepItemTemplate), Color.Default);

		public WalkthroughVariantStepItemTemplate()
		{
			InitializeComponent();
		}

		public string Header
		{
			get { return (string)GetValue(HeaderProperty); }
			set { SetValue(HeaderProperty, value); }
		}

		/// <summary>
		/// A plain string, so whatever is set here is shown as text by the markup that binds it.
		/// </summary>
		public string IconText
		{
			get { return (string)GetValue(IconTextProperty); }
			set { SetValue(IconTextProperty, value); }
		}

		public Color ButtonBackgroundColor
		{
			get { return (Color)GetValue(ButtonBackgroundColorProperty); }
			set { SetValue(ButtonBackgroundColorProperty, value); }
		}

		/// <summary>
		/// Parent must be a WalkthroughVariant. Hosted anywhere else, the cast throws
		/// InvalidCastException; with no parent, the call on null throws NullReferenceException.
		/// </summary>
		void OnButtonClicked(object sender, EventArgs e)
		{
			((WalkthroughVariant)Parent).GoToStep();
		}
	}
}
