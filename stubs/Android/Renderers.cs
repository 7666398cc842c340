// Stand-in for the renderer and cell bases of Xamarin.Forms' Android platform: each creates its native
// control and keeps what is set on it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Text;
using Android.Widget;
using AContext = Android.Content.Context;
using AListView = Android.Widget.ListView;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class ViewRenderer<TView, TNativeView> : IVisualElementRenderer where TView : View where TNativeView : AView
    {
        public TView Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public TNativeView Control { get; private set; }
        protected AContext Context => Forms.Context;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        /// <summary>
        /// The text is copied only when an element is set. Xamarin.Forms also updates the TextView
        /// whenever the label's properties change.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
                SetNativeControl(new TextView(Context));
            if (e.NewElement.FormattedText != null)
                Control.TextFormatted = new SpannableStringBuilder().Append(e.NewElement.FormattedText.ToString());
            else
                Control.Text = e.NewElement.Text;
        }
    }

    public class EditorRenderer : ViewRenderer<Editor, EditText>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
                SetNativeControl(new EditText(Context) { Text = e.NewElement.Text });
        }
    }

    public class SearchBarRenderer : ViewRenderer<SearchBar, SearchView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
                SetNativeControl(new SearchView(Context));
        }
    }

    public class TableViewRenderer : ViewRenderer<TableView, AListView>
    {
        /// <summary>
        /// Lists the table through its model renderer: each row's view is made and added to the list.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<TableView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            var list = new AListView(Context);
            list.Adapter = GetModelRenderer(list, e.NewElement);
            for (int i = 0; i < list.Adapter.Count; i++)
                list.AddView(list.Adapter.GetView(i, null, list));
            SetNativeControl(list);
        }

        protected virtual TableViewModelRenderer GetModelRenderer(AListView listView, TableView view)
        {
            return new TableViewModelRenderer(Context, listView, view);
        }
    }

    /// <summary>
    /// The rows of a table: each section's title as a TextCell header, then its cells.
    /// </summary>
    public class TableViewModelRenderer : BaseAdapter
    {
        readonly List<Cell> cells = new List<Cell>();
        readonly AContext context;

        public TableViewModelRenderer(AContext context, AListView listView, TableView view)
        {
            this.context = context;
            foreach (var section in view.Root)
            {
                cells.Add(new TextCell { Text = section.Title });
                cells.AddRange(section);
            }
        }

        public override int Count => cells.Count;

        protected Cell GetCellForPosition(int position) => cells[position];

        /// <summary>
        /// A TextCell is laid out as an outer layout holding the cell and the line under it; the cell
        /// holds an image and a layout with the main and detail texts. Other cells go to their
        /// registered cell renderer.
        /// </summary>
        public override AView GetView(int position, AView convertView, AViewGroup parent)
        {
            var cell = GetCellForPosition(position);
            if (cell is TextCell text)
            {
                var texts = new LinearLayout(context);
                texts.AddView(new TextView(context) { Text = text.Text });
                texts.AddView(new TextView(context) { Text = text.Detail });
                var row = new LinearLayout(context);
                row.AddView(new ImageView(context));
                row.AddView(texts);
                var outer = new LinearLayout(context);
                outer.AddView(row);
                outer.AddView(new AView(context));
                return outer;
            }
            var renderer = Internals.Registrar.Registered.GetHandlerForObject<CellRenderer>(cell);
            return renderer != null ? renderer.GetCell(cell, convertView, parent, context) : new AView(context);
        }
    }

    public abstract class CellRenderer : IRegisterable
    {
        public AView GetCell(Cell item, AView convertView, AViewGroup parent, AContext context)
        {
            return GetCellCore(item, convertView, parent, context);
        }

        protected virtual AView GetCellCore(Cell item, AView convertView, AViewGroup parent, AContext context)
        {
            return new LinearLayout(context);
        }
    }

    public class TextCellRenderer : CellRenderer
    {
        protected override AView GetCellCore(Cell item, AView convertView, AViewGroup parent, AContext context)
        {
            var cell = (TextCell)item;
            return new BaseCellView(context, cell.Text, cell.Detail);
        }
    }

    /// <summary>
    /// Xamarin.Forms builds the view cell's content through its view's renderer; here the base
    /// gives an empty LinearLayout.
    /// </summary>
    public class ViewCellRenderer : CellRenderer
    {
    }

    public class BaseCellView : LinearLayout
    {
        public BaseCellView(AContext context, string mainText, string detailText) : base(context)
        {
            MainText = new TextView(context) { Text = mainText };
            AddView(MainText);
            AddView(new TextView(context) { Text = detailText });
        }

        public TextView MainText { get; }

        public Color DefaultMainTextColor { get; private set; } = Color.Default;

        public void SetDefaultMainTextColor(Color defaultColor)
        {
            DefaultMainTextColor = defaultColor;
            MainText.SetTextColor(defaultColor.ToAndroid());
        }
    }
}
