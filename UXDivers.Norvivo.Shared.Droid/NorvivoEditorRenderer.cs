/*
 * Android editor renderer that, on devices older than Lollipop, tints the native editor's
 * background with ColorCache.AccentColor using SrcAtop, which recolors the drawable's painted
 * pixels and keeps its shape.
 */
using Android.Graphics;
using Android.Widget;
using UXDivers.Norvivo.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace UXDivers.Norvivo.Shared
{
	public class NorvivoEditorRenderer : EditorRenderer
	{
		public NorvivoEditorRenderer ()
		{
		}
		
		protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
		{
			base.OnElementChanged(e);
			
			if (e.NewElement == null || Control == null)
				return;

            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Lollipop)
            {
                Control.Background.SetColorFilter(ColorCache.AccentColor.ToAndroid(), PorterDuff.Mode.SrcAtop);
            }
		}
	}
}
