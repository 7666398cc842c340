namespace UXDivers.Norvivo.Shared
{
	public static class FontAwesome
	{
		/// <summary>
		/// The font family of the icon glyphs.
		/// </summary>
		public const string FontName = "FontAwesome";
	}
}
