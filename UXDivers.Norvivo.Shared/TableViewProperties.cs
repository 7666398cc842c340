/*
 * Defines an attached HeaderFooterTextColor property that any bindable object, such as a
 * TableView, can carry; it defaults to Color.Default.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Shared
{
	public static class TableViewProperties
	{
		public static readonly BindableProperty HeaderFooterTextColorProperty =
			BindableProperty.CreateAttached("HeaderFooterTextColor", typeof(Color), typeof(TableViewProperties), Color.Default);

		/// <summary>
		/// The Get and Set names follow the attached-property pattern that XAML needs to set
		/// TableViewProperties.HeaderFooterTextColor.
		/// </summary>
		public static Color GetHeaderFooterTextColor(BindableObject view)
		{
			return (Color)view.GetValue(HeaderFooterTextColorProperty);
		}

		public static void SetHeaderFooterTextColor(BindableObject view, Color value)
		{
			view.SetValue(HeaderFooterTextColorProperty, value);
		}
	}
}
