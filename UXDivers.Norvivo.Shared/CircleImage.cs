using Xamarin.Forms;

namespace UXDivers.Norvivo.Shared
{
	/// <summary>
	/// An image drawn in a circle, with a border of BorderColor.
	/// </summary>
	public class CircleImage : Image
	{
		public static readonly BindableProperty BorderColorProperty =
			BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CircleImage), Color.Default);

		public Color BorderColor
		{
			get { return (Color)GetValue(BorderColorProperty); }
			set { SetValue(BorderColorProperty, value); }
		}
	}
}
