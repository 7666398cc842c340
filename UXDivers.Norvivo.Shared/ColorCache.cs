using Xamarin.Forms;

namespace UXDivers.Norvivo.Shared
{
	/// <summary>
	/// The colours that the Android renderers apply, read from the application's resources.
	/// </summary>
	public static class ColorCache
	{
		public static Color AccentColor => (Color)Application.Current.Resources["AccentColor"];

		public static Color ListViewItemTextColor => (Color)Application.Current.Resources["ListViewItemTextColor"];
	}
}
