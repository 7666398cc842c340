/*
 * Android table view renderer that supplies its own model renderer so TextCell rows can take the
 * table's header/footer text color. The color comes from the TableViewProperties attached
 * property; when it is Default, rows stay as the base renderer built them. Otherwise the row's
 * native layout is walked by fixed child positions to color its text and a separator view.
 */
using System;
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using UXDivers.Norvivo.Shared;
using AView = Android.Views.View;
using Android.Graphics;
using Android.Database;

namespace UXDivers.Norvivo.Shared
{
	public class NorvivoTableViewRenderer : TableViewRenderer
	{
		public NorvivoTableViewRenderer ()
		{
		}

		protected override TableViewModelRenderer GetModelRenderer (Android.Widget.ListView listView, Xamarin.Forms.TableView view)
		{
			return new CustomTableViewModelRenderer (this.Context, listView, view);
		}

		class CustomTableViewModelRenderer : TableViewModelRenderer
		{
			// WeakReference to avoid reference to dependent view after it has been destroyed
			readonly WeakReference<TableView> _tableView;

			public CustomTableViewModelRenderer( Context context, Android.Widget.ListView listView, Xamarin.Forms.TableView view ) : base(context, listView, view) 
			{
				_tableView = new WeakReference<TableView>(view);
			}

			public override AView GetView( int position, AView convertView, Android.Views.ViewGroup parent )
			{
				var view = base.GetView (position, convertView, parent);

				// Exact type comparison, so subclasses of TextCell are left unchanged.
				if (GetCellForPosition (position).GetType () != typeof (TextCell))
					return view;

				TableView tableView;
				if (!_tableView.TryGetTarget (out tableView))
					return view;

				Xamarin.Forms.Color headerTextColor = TableViewProperties.GetHeaderFooterTextColor(tableView);
				if (headerTextColor == Xamarin.Forms.Color.Default) 
					return view;

				Android.Graphics.Color headerColor = headerTextColor.ToAndroid ();

				// Expected nesting: a root LinearLayout whose child 0 is a LinearLayout with at
				// least two children, whose child 1 is a LinearLayout holding the TextView at
				// position 0. Any other shape returns the row as built.
				var cell1 = view as LinearLayout;
				if (cell1 == null || cell1.ChildCount < 1)
					return view;

				var cell2 = cell1.GetChildAt (0) as LinearLayout;
				if (cell2 == null || cell2.ChildCount < 2)
					return view;

				var cell3 = cell2.GetChildAt (1) as LinearLayout;
				if (cell3 == null || cell3.ChildCount < 2)
					return view;
				
				var text = cell3.GetChildAt(0) as TextView;
				if (text != null)
				{
					text.SetTextColor (headerColor);
				}

				// The root's second child is given the same color as the header text.
				var line = cell1.GetChildAt(1);

				line.SetBackgroundColor (headerColor);

				return view;
			}
		}
	}
}
