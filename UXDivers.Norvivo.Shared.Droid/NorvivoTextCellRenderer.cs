/*
 * Android text cell renderer that lets the base renderer build or reuse the row view, then sets
 * that view's default main text color to ColorCache.ListViewItemTextColor.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using UXDivers.Norvivo.Shared;

namespace UXDivers.Norvivo.Shared
{
	public class NorvivoTextCellRenderer : TextCellRenderer
	{
		public NorvivoTextCellRenderer ()
		{
		}

		#region implemented abstract members of CellRenderer

		protected override Android.Views.View GetCellCore (Xamarin.Forms.Cell item, Android.Views.View convertView, ViewGroup parent, Android.Content.Context context)
		{
			var view = base.GetCellCore (item, convertView, parent, context);
		    NorvivoTextCellRenderer.SetColors(view);
			
            return view;
		}

	    /// <summary>
	    /// Also called by the view cell renderer; a view that is not a BaseCellView is left
	    /// untouched, so the call does nothing for it.
	    /// </summary>
	    public static void SetColors(Android.Views.View view)
	    {
            var cell = view as BaseCellView;
            if (cell != null)
            {
                cell.SetDefaultMainTextColor(ColorCache.ListViewItemTextColor);
            }
        }

		#endregion
	}
}
