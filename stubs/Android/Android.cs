// Stand-in for Mono.Android: the few Android types that the app's head and renderers use, holding what
// is set on them so that a caller can read it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Java.Lang
{
    public class Object
    {
    }

    public interface ICharSequence
    {
        string ToString();
    }

    public class Class : Object
    {
        Class(Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        public static Class FromType(Type type) => new Class(type);
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Color
        {
            public const int Transparent = 17170445;
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The device's API level; a test may set it to run either side of a version check.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Lollipop;
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Writes to the console instead of the Android log and always returns 0, whereas Log.i
        /// returns the number of bytes written.
        /// </summary>
        public static int Info(string tag, string message)
        {
            Console.WriteLine("I/" + tag + ": " + message);
            return 0;
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }
}

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object
    {
    }

    public class Resources : Java.Lang.Object
    {
        /// <summary>
        /// Knows the framework ids that the renderers look up by name; 0 means no such resource.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // Android resolves any named resource here, not only the search plate.
            return name == "android:id/search_plate" ? Android.Widget.SearchView.SearchPlateId : 0;
        }

        /// <summary>
        /// Any id but Transparent gives opaque black here, where Android looks up the colour and
        /// throws Resources.NotFoundException for an unknown id.
        /// </summary>
        public Android.Graphics.Color GetColor(int id)
        {
            return id == Android.Resource.Color.Transparent ? new Android.Graphics.Color(0, 0, 0, 0) : new Android.Graphics.Color(0, 0, 0);
        }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";

        static readonly Android.App.NotificationManager notificationManager = new Android.App.NotificationManager();

        public Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();
        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();

        /// <summary>
        /// Only the notification service exists here. Other names give null, while Android also
        /// returns services such as the window or audio manager.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name)
        {
            return name == NotificationService ? notificationManager : null;
        }
    }

    public class Intent : Java.Lang.Object
    {
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        /// <summary>
        /// The context is ignored; only the activity type is kept.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        /// <summary>
        /// The activity class that the intent starts.
        /// </summary>
        public Type Component { get; }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public void RemoveExtra(string name) => extras.Remove(name);

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a = 255)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    public class Typeface : Java.Lang.Object
    {
        Typeface(string asset)
        {
            Asset = asset;
        }

        /// <summary>
        /// The asset file that the typeface was made from.
        /// </summary>
        public string Asset { get; }

        /// <summary>
        /// Ignores the asset manager and reads no file, where Android loads the font from the app's
        /// assets.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path);
    }

    public class Paint : Java.Lang.Object
    {
        public Typeface Typeface { get; private set; }

        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
    }

    public static class PorterDuff
    {
        public enum Mode
        {
            Clear,
            SrcAtop = 9
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        /// <summary>
        /// The colour and mode of the last colour filter set, or null.
        /// </summary>
        public Tuple<Android.Graphics.Color, Android.Graphics.PorterDuff.Mode> ColorFilter { get; private set; }

        public void SetColorFilter(Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode)
        {
            ColorFilter = Tuple.Create(color, mode);
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Android.Graphics.Color color)
        {
            Color = color;
        }

        public Android.Graphics.Color Color { get; }
    }
}

namespace Android.Text
{
    public enum SpanTypes
    {
        ExclusiveExclusive = 33
    }

    public class TextPaint : Android.Graphics.Paint
    {
    }

    public class SpannableStringBuilder : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly System.Text.StringBuilder text = new System.Text.StringBuilder();

        /// <summary>
        /// Each span with the start and end of the run that it covers.
        /// </summary>
        public List<Tuple<object, int, int>> Spans { get; } = new List<Tuple<object, int, int>>();

        public int Length() => text.Length;

        public SpannableStringBuilder Append(string value)
        {
            text.Append(value);
            return this;
        }

        /// <summary>
        /// Flags are ignored here, while Android uses them to decide whether a span grows when text
        /// is inserted at its ends.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add(Tuple.Create((object)what, start, end));

        public override string ToString() => text.ToString();
    }
}

namespace Android.Text.Style
{
    public class CharacterStyle : Java.Lang.Object
    {
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Android.Graphics.Color color) => ForegroundColor = color;
        public Android.Graphics.Color ForegroundColor { get; }
    }

    public class BackgroundColorSpan : CharacterStyle
    {
        public BackgroundColorSpan(Android.Graphics.Color color) => BackgroundColor = color;
        public Android.Graphics.Color BackgroundColor { get; }
    }

    public class TypefaceSpan : CharacterStyle
    {
        public TypefaceSpan(string family) => Family = family;
        public string Family { get; }

        /// <summary>
        /// Empty here; Android's TypefaceSpan applies its family's typeface to the paint.
        /// </summary>
        public virtual void UpdateDrawState(Android.Text.TextPaint ds)
        {
        }

        public virtual void UpdateMeasureState(Android.Text.TextPaint paint)
        {
        }
    }

    public class StyleSpan : CharacterStyle
    {
        public StyleSpan(Android.Graphics.TypefaceStyle style) => Style = style;
        public Android.Graphics.TypefaceStyle Style { get; }
    }

    public class AbsoluteSizeSpan : CharacterStyle
    {
        /// <summary>
        /// The dip flag is dropped here, unlike Android, which treats the size as
        /// density-independent pixels when it is true.
        /// </summary>
        public AbsoluteSizeSpan(int size, bool dip) => Size = size;
        public int Size { get; }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) => Name = name;
        public string Name { get; }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        ForceNotFullscreen = 2048,
        Fullscreen = 1024
    }

    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }

    public class View : Java.Lang.Object
    {
        public View(Android.Content.Context context)
        {
            Context = context;
        }

        public Android.Content.Context Context { get; }
        public int Id { get; set; }
        public Android.Graphics.Drawables.Drawable Background { get; set; } = new Android.Graphics.Drawables.Drawable();

        public void SetBackgroundColor(Android.Graphics.Color color) => Background = new Android.Graphics.Drawables.ColorDrawable(color);

        public virtual View FindViewById(int id) => Id == id ? this : null;
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Android.Content.Context context) : base(context)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => children[index];

        public void AddView(View child) => children.Add(child);

        public override View FindViewById(int id) => base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
    }
}

namespace Android.Widget
{
    using Android.Content;
    using Android.Views;

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }
        public Java.Lang.ICharSequence TextFormatted { get; set; }
        public Android.Graphics.Typeface Typeface { get; set; }
        public Android.Graphics.Color? TextColor { get; private set; }

        public void SetTextColor(Android.Graphics.Color color) => TextColor = color;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class SearchView : LinearLayout
    {
        internal const int SearchPlateId = 16909293;

        public SearchView(Context context) : base(context)
        {
            AddView(new LinearLayout(context) { Id = SearchPlateId });
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context)
        {
        }

        public BaseAdapter Adapter { get; set; }
    }
}
