/*
 * A badge view with bindable text and background colours, white on red unless set;
 * InitializeComponent loads its markup.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// Shows its BindingContext as text, in BadgeTextColor on BadgeBackgroundColor.
	/// </summary>
	public partial class Badge : ContentView
	{
		/// <summary>
		/// Being bindable, the colour can be set from styles, bindings or markup; Color.White
		/// applies until one of them sets it.
		/// </summary>
		public static readonly BindableProperty BadgeTextColorProperty =
			BindableProperty.Create(nameof(BadgeTextColor), typeof(Color), typeof(Badge), Color.White);

		public static readonly BindableProperty BadgeBackgroundColorProperty =
			BindableProperty.Create(nameof(BadgeBackgroundColor), typeof(Color), typeof(Badge), Color.Red);

		public Badge()
		{
			InitializeComponent();
		}

		public Color BadgeTextColor
		{
			get { return (Color)GetValue(BadgeTextColorProperty); }
			set { SetValue(BadgeTextColorProperty, value); }
		}

		public Color BadgeBackgroundColor
		{
			get { return (Color)GetValue(BadgeBackgroundColorProperty); }
			set { SetValue(BadgeBackgroundColorProperty, value); }
		}
	}
}
