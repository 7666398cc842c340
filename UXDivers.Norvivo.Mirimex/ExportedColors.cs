/*
 * Defines fixed accent and opaque white inverse-text colors.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public static class ExportedColors
	{
        /// <summary>
        /// 048 is plain decimal 48 in C#.
        /// </summary>
        public static readonly Color AccentColor = Color.FromRgb(0, 149, 048);
        public static readonly Color InverseTextColor = Color.FromRgba(255, 255, 255, 255);
	}
}
