/*
 * Android view cell renderer that builds the cell through the base renderer, then applies the text
 * cell renderer's color step, which only changes views that are BaseCellView.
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
    public class NorvivoViewCellRenderer : ViewCellRenderer
    {
        public NorvivoViewCellRenderer()
        {
        }

        protected override Android.Views.View GetCellCore(Cell item, Android.Views.View convertView, ViewGroup parent, Context context)
        {
            var view = base.GetCellCore(item, convertView, parent, context);
            NorvivoTextCellRenderer.SetColors(view);
            return view;
        }
    }
}
