/*
 * Two Xamarin.Forms binding converters turn bound values into display values, one mapping text to
 * a Color and one mapping a DateTime to a short local time; both work in one direction only.
 */
using Xamarin.Forms;
using System;
using System.Globalization;

namespace UXDivers.Norvivo.Mirimex
{
	public class StringToColorConverter : IValueConverter
	{
		public StringToColorConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// An empty string gives the default color and "Accent" gives the platform accent
			// color; any other text, such as "#FF8800", is passed to Color.FromHex.
			switch (value.ToString())
			{
				case "": return Color.Default;
				case "Accent": return Color.Accent;
			}

			return Color.FromHex(value.ToString());
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}


	public class DatetimeToStringConverter : IValueConverter
	{
		public DatetimeToStringConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return string.Empty;
			var dateTime = (DateTime)value;
			// Shown in local time as 24-hour time, so 12:05 UTC at UTC+2 shows as 14:05.
			return dateTime.ToLocalTime().ToString("HH:mm");
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
