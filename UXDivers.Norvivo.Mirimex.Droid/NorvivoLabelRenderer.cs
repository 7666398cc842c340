/*
 * Registers the app's Android renderers for labels, editors, search bars, table views and text and
 * view cells. Labels whose font family is the FontAwesome name get their font from a file bundled
 * with the app.
 */
using UXDivers.Norvivo.Mirimex;
using UXDivers.Norvivo.Shared;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(Label), typeof(NorvivoLabelRenderer))]
[assembly: ExportRenderer(typeof(Editor), typeof(NorvivoEditorRenderer))]
[assembly: ExportRenderer(typeof(SearchBar), typeof(NorvivoSearchBarRenderer))]
[assembly: ExportRenderer(typeof(TableView), typeof(NorvivoTableViewRenderer))]
[assembly: ExportCell(typeof(TextCell), typeof(NorvivoTextCellRenderer))]
[assembly: ExportCell(typeof(ViewCell), typeof(NorvivoViewCellRenderer))]

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// Labels in the FontAwesome family use the font file bundled in the app's assets.
	/// </summary>
	public class NorvivoLabelRenderer : NorvivoCustomFontLabelRenderer
	{
		public const string FontAwesomeFile = "fontawesome-webfont.ttf";

		/// <summary>
		/// Font attributes are not looked at, so bold or italic FontAwesome text maps to the same
		/// file. Any other family gives a null file name and false.
		/// </summary>
		protected override bool CheckIfCustomFont(string fontFamily, FontAttributes attibutes, out string fontFileName)
		{
			fontFileName = fontFamily == FontAwesome.FontName ? FontAwesomeFile : null;
			return fontFileName != null;
		}
	}
}
