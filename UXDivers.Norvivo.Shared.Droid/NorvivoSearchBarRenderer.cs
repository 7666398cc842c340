/*
 * Android search bar renderer that, below Lollipop, tints the framework search plate behind the
 * query field with ColorCache.AccentColor.
 */
using UXDivers.Norvivo.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using AView = Android.Views.View;

namespace UXDivers.Norvivo.Shared
{
	public class NorvivoSearchBarRenderer : SearchBarRenderer
	{
		public NorvivoSearchBarRenderer()
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
		{
			base.OnElementChanged(e);

            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Lollipop)
            {
                // The plate is found by its framework resource name; GetIdentifier returns 0 when
                // no such id exists, and the tint is then skipped.
                int searchPlateId = Control.Context.Resources.GetIdentifier("android:id/search_plate", null, null);

                if (searchPlateId != 0)
                {
                    AView searchPlate = Control.FindViewById(searchPlateId);
                    if (searchPlate != null)
                    {
                        searchPlate.Background.SetColorFilter(ColorCache.AccentColor.ToAndroid(), PorterDuff.Mode.SrcAtop);
                    }
                }
            }
        }
    }
}
