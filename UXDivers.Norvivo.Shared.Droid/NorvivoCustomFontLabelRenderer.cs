/*
 * Android label renderer that swaps in custom typefaces loaded from the app's assets. When the
 * element changes, it gives the whole native text view a custom typeface if the label's family is
 * custom. If any formatted span uses a custom family, it also rebuilds the formatted text as an
 * Android spannable with color, background, typeface, style and size spans for each Xamarin span.
 * Subclasses decide, through the abstract string overload, which family and attributes map to
 * which asset file. Loaded typefaces and their spans are kept in a static per-family cache, with
 * one slot per attribute combination, shared by all instances.
 */
using System;
using System.Collections.Generic;
using UXDivers.Norvivo.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AText = Android.Text;
using ATextStyles = Android.Text.Style;
using ATypeFace = Android.Graphics.Typeface;

namespace UXDivers.Norvivo.Shared
{
	public abstract class NorvivoCustomFontLabelRenderer : LabelRenderer
	{
	    /// <summary>
	    /// Static map from font family name to its loaded typefaces, created on the first custom
	    /// font found and shared by every renderer instance; families the subclass rejects are
	    /// never added.
	    /// </summary>
	    private static Dictionary<string, FontTypefaceCache> TypeFaceCache;

	    /// <summary>
	    /// Subclass hook: returns true when the family with these attributes is a custom font and
	    /// sets fontFileName to the asset path later passed to Typeface.CreateFromAsset. It can be
	    /// called again for the same family when a cache slot is still empty.
	    /// </summary>
	    protected abstract bool CheckIfCustomFont(string fontFamily, FontAttributes attibutes, out string fontFileName);

		protected NorvivoCustomFontLabelRenderer ()
		{
		}
		
		protected override void OnElementChanged (ElementChangedEventArgs<Label> e)
		{
			base.OnElementChanged (e);

			// NewElement is null when the renderer is being detached, so there is nothing to
			// style.
			var label = e.NewElement;

			if (label == null)
				return;

            ATypeFace typeface;
            // Resolves through the Typeface overload; a non-custom family leaves the typeface the
            // base renderer set.
            if (CheckIfCustomFont(label.FontFamily, label.FontAttributes, out typeface))
                Control.Typeface = typeface;

			if (label.FormattedText == null)
				return;

			// Without any custom span family, the formatted text the base renderer produced is
			// kept; the rebuild below only runs when at least one span needs a custom typeface.
			if (!UsesCustomFonts (label))
				return;

			// Each span's text is appended in order and styled over the range it occupies.
			var spanText = new AText.SpannableStringBuilder ();

			foreach (var span in label.FormattedText.Spans) 
			{
				ATextStyles.ForegroundColorSpan newColor = null;
				ATextStyles.BackgroundColorSpan newBackgroundColor = null;
				ATextStyles.TypefaceSpan newTypeFace = null;
				ATextStyles.StyleSpan newStyle = null;
				ATextStyles.AbsoluteSizeSpan newFontSize = null;
				// Color.Default means unset, so no span is added and the text keeps the view's own
				// color.
				if (span.ForegroundColor != Color.Default)
					newColor = new ATextStyles.ForegroundColorSpan(span.ForegroundColor.ToAndroid());
				if (span.BackgroundColor != Color.Default)
					newBackgroundColor = new ATextStyles.BackgroundColorSpan(span.BackgroundColor.ToAndroid());
			    // Picks the TypefaceSpan overload: a custom family yields the cached
			    // CustomTypefaceSpan, any other non-null family gets a stock TypefaceSpan naming
			    // that family, and a null family gets none.
			    if (span.FontFamily != null && !CheckIfCustomFont(span.FontFamily, span.FontAttributes, out newTypeFace))
			        newTypeFace = new ATextStyles.TypefaceSpan(span.FontFamily);
                if (span.FontAttributes != FontAttributes.None)
				{
					Android.Graphics.TypefaceStyle style = Android.Graphics.TypefaceStyle.Normal;
					// Bold and Italic together must be tested first, because HasFlag on the
					// combined value is also true for each flag alone.
					if (span.FontAttributes.HasFlag(FontAttributes.Bold) && span.FontAttributes.HasFlag(FontAttributes.Italic))
						style = Android.Graphics.TypefaceStyle.BoldItalic;
					else if (span.FontAttributes.HasFlag(FontAttributes.Bold))
						style = Android.Graphics.TypefaceStyle.Bold;
					else if (span.FontAttributes.HasFlag(FontAttributes.Italic))
						style = Android.Graphics.TypefaceStyle.Italic;
					newStyle = new ATextStyles.StyleSpan(style);
				}
				if (!double.IsNaN(span.FontSize))
				{
					// NaN means no size was set. The size is truncated and read as
					// density-independent pixels (second argument true), so 14.7 becomes 14dip.
					newFontSize = new ATextStyles.AbsoluteSizeSpan((int)span.FontSize, true);
				}

                // Offset before appending; every span set below covers [start, length after
                // append), and ExclusiveExclusive keeps text inserted at either edge outside the
                // span.
                var start = spanText.Length();
				spanText.Append(span.Text);
				if (newColor != null)
					spanText.SetSpan(newColor, start, spanText.Length(), Android.Text.SpanTypes.ExclusiveExclusive);
				if (newBackgroundColor != null)
					spanText.SetSpan(newBackgroundColor, start, spanText.Length(), Android.Text.SpanTypes.ExclusiveExclusive);
				if (newTypeFace != null)
					spanText.SetSpan(newTypeFace, start, spanText.Length(), Android.Text.SpanTypes.ExclusiveExclusive);
				if (newStyle != null)
					spanText.SetSpan(newStyle, start, spanText.Length(), Android.Text.SpanTypes.ExclusiveExclusive);
				if (newFontSize != null)
					spanText.SetSpan(newFontSize, start, spanText.Length(), Android.Text.SpanTypes.ExclusiveExclusive);
			}

			// Replaces the text the base renderer set with the rebuilt spannable.
			Control.TextFormatted = spanText;
		}

	    /// <summary>
	    /// Returns a Typeface, loading it from assets on first use. Trace: the first Bold call for
	    /// a custom family finds no cache entry, asks the subclass for the file name, adds an empty
	    /// FontTypefaceCache, finds slot 2 empty, then loads the asset and fills slot 2 with both
	    /// the typeface and a CustomTypefaceSpan. A later Bold call returns slot 2 without asking
	    /// the subclass.
	    /// </summary>
	    private bool CheckIfCustomFont(string fontFamily, FontAttributes attibutes, out ATypeFace typeface)
	    {
	        FontTypefaceCache cache = null;
	        string fontFileName = null;

	        typeface = null;

            if (fontFamily == null)
	            return false;

	        // A family that is neither cached nor custom leaves cache null and returns false
	        // below.
	        if (TypeFaceCache == null || !TypeFaceCache.TryGetValue(fontFamily, out cache))
	        {
	            if (CheckIfCustomFont(fontFamily, attibutes, out fontFileName))
	            {
	                if (TypeFaceCache == null)
	                    TypeFaceCache = new Dictionary<string, FontTypefaceCache>();

	                cache = new FontTypefaceCache();
                    
	                try
	                {
	                    TypeFaceCache.Add(fontFamily, cache);
	                }
	                catch (ArgumentException)
	                {
                        // Race condition, occurs when labels are drawn in different threads
                        // simultaneously.
                    }
	            }
	        }

			if (cache == null)
				return false;
	        
            typeface = cache.GetTypeface(attibutes);
			
	        // fontFileName is only set when this call created the cache entry; for an existing
	        // entry with an empty slot, the subclass is asked again for the file.
	        if (typeface == null && (fontFileName != null || CheckIfCustomFont(fontFamily, attibutes, out fontFileName)))
	        {
	            typeface = ATypeFace.CreateFromAsset(Forms.Context.Assets, fontFileName);
	            var span = new CustomTypefaceSpan(fontFamily, typeface);

	            // Storing the typeface and its span together means the span overload later finds
	            // this slot filled too.
	            cache.SetAttribute(attibutes, typeface, span);
	        }

	        return typeface != null;
	    }

	    /// <summary>
	    /// Same lookup as the Typeface overload, but returns the cached span that applies the
	    /// typeface while drawing and measuring; both overloads fill the same slots.
	    /// </summary>
	    private bool CheckIfCustomFont(string fontFamily, FontAttributes attibutes, out ATextStyles.TypefaceSpan typefaceSpan)
	    {
	        FontTypefaceCache cache = null;
	        string fontFileName = null;

	        typefaceSpan = null;

	        if (fontFamily == null)
	            return false;

	        if (TypeFaceCache == null || !TypeFaceCache.TryGetValue(fontFamily, out cache))
	        {
	            if (CheckIfCustomFont(fontFamily, attibutes, out fontFileName))
	            {
	                if (TypeFaceCache == null)
	                    TypeFaceCache = new Dictionary<string, FontTypefaceCache>();

	                cache = new FontTypefaceCache();

	                try
	                {
	                    TypeFaceCache.Add(fontFamily, cache);
	                }
	                catch (ArgumentException)
	                {
                        // Race condition, occurs when labels are drawn in different threads
                        // simultaneously.
                    }
	            }
	        }

	        if (cache == null)
	            return false;

	        typefaceSpan = cache.GetTypefaceSpan(attibutes);
	        
            if (typefaceSpan == null && (fontFileName != null || CheckIfCustomFont(fontFamily, attibutes, out fontFileName)))
	        {
	            var typeface = ATypeFace.CreateFromAsset(Forms.Context.Assets, fontFileName);
	            typefaceSpan = new CustomTypefaceSpan(fontFamily, typeface);

	            cache.SetAttribute(attibutes, typeface, typefaceSpan);
	        }

	        return typefaceSpan != null;
	    }

	    /// <summary>
	    /// Stops at the first span whose family and attributes the subclass reports as custom; span
	    /// families are passed to it as they are, including null.
	    /// </summary>
	    private bool UsesCustomFonts(Label label)
		{
			string s;
			foreach (var span in label.FormattedText.Spans) 
			{
				if (CheckIfCustomFont(span.FontFamily, span.FontAttributes, out s))
					return true;
			}

			return false;
		}

        /// <summary>
        /// TypefaceSpan that paints with an already loaded Typeface instead of resolving a family
        /// name; the name only reaches the base constructor.
        /// </summary>
        private class CustomTypefaceSpan : ATextStyles.TypefaceSpan
	    {
	        private readonly ATypeFace _typeFace;

	        public CustomTypefaceSpan(string fontFamily, ATypeFace typeFace) : base(fontFamily)
	        {
	            _typeFace = typeFace;
	        }

	        public override void UpdateDrawState(AText.TextPaint ds)
	        {
	            ApplyCustomTypeFace(ds, _typeFace);
	        }

	        /// <summary>
	        /// Applying the typeface when measuring as well as drawing keeps the measured text
	        /// width in step with what is drawn.
	        /// </summary>
	        public override void UpdateMeasureState(AText.TextPaint paint)
	        {
	            ApplyCustomTypeFace(paint, _typeFace);
	        }

	        private static void ApplyCustomTypeFace(AText.TextPaint paint, ATypeFace typeFace)
	        {
                paint.SetTypeface(typeFace);
            }
        }

        /// <summary>
        /// Per-family store of four typefaces and their spans, one slot for each attribute
        /// combination chosen by GetIndex.
        /// </summary>
        private class FontTypefaceCache
	    {
	        private readonly ATypeFace[] _typefaces;
	        private readonly ATextStyles.TypefaceSpan[] _typefaceSpans;
	        
            public FontTypefaceCache()
	        {
	            _typefaces = new ATypeFace[4];
	            _typefaceSpans = new ATextStyles.TypefaceSpan[4];
	        }

	        public void SetAttribute(FontAttributes attribute, ATypeFace typeface, ATextStyles.TypefaceSpan span)
	        {
	            var index = GetIndex(attribute);
	            _typefaces[index] = typeface;
	            _typefaceSpans[index] = span;
	        }

            public ATypeFace GetTypeface(FontAttributes attribute)
            {
	            return _typefaces[GetIndex(attribute)];
	        }

	        public ATextStyles.TypefaceSpan GetTypefaceSpan(FontAttributes attribute)
	        {
	            return _typefaceSpans[GetIndex(attribute)];
	        }

	        /// <summary>
	        /// Maps None to 0, Italic to 1 and Bold to 2; every other value, such as Bold | Italic,
	        /// falls through to 3.
	        /// </summary>
	        private static int GetIndex(FontAttributes attributes)
	        {
	            if (attributes == FontAttributes.None)
	                return 0;

	            if (attributes == FontAttributes.Italic)
	                return 1;

	            if (attributes == FontAttributes.Bold)
	                return 2;

                return 3;
	        }
        }
    }
}
