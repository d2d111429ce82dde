// Stand-in for Android.Text and Android.Text.Style of Xamarin.Android (Mono.Android): spannable strings (their
// spans are kept, not drawn), text watchers, input filters and Html.FromHtml as plain text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
	public interface ISpanned : ICharSequence
	{
	}

	public interface IEditable : ICharSequence
	{
	}

	public interface IInputFilter : IJavaObject
	{
	}

	public interface ITextWatcher : IJavaObject
	{
		void AfterTextChanged(IEditable s);

		void BeforeTextChanged(ICharSequence s, int start, int count, int after);

		void OnTextChanged(ICharSequence s, int start, int before, int count);
	}

	/// <summary>Limits the text to Max characters.</summary>
	public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
	{
		public InputFilterLengthFilter(int max)
		{
			Max = max;
		}

		public int Max { get; }
	}

	public enum SpanTypes
	{
		ExclusiveExclusive = 33,
		InclusiveExclusive = 17,
	}

	/// <summary>Text with styling spans; the spans are kept but nothing draws them.</summary>
	public class SpannableString : Java.Lang.Object, ISpanned
	{
		readonly string _text;
		readonly List<Java.Lang.Object> _spans = new List<Java.Lang.Object>();

		public SpannableString(string source)
		{
			_text = source ?? "";
		}

		public SpannableString(ICharSequence source) : this(source?.ToString())
		{
		}

		public int Length()
		{
			return _text.Length;
		}

		/// <summary>
		/// start, end and flags are dropped with no range check, so spans have no position here;
		/// Android records each span's range and throws IndexOutOfBoundsException for a bad one.
		/// </summary>
		public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
		{
			_spans.Add(what);
		}

		public override string ToString()
		{
			return _text;
		}

		public IEnumerator<char> GetEnumerator()
		{
			return _text.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class SpannableStringBuilder : SpannableString, IEditable
	{
		public SpannableStringBuilder(string text) : base(text)
		{
		}

		public SpannableStringBuilder(ICharSequence text) : base(text)
		{
		}
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(ICharSequence text, int start, int beforeCount, int afterCount)
		{
			Text = text;
			Start = start;
			BeforeCount = beforeCount;
			AfterCount = afterCount;
		}

		public IEnumerable<char> Text { get; }

		public int Start { get; }

		public int BeforeCount { get; }

		public int AfterCount { get; }
	}

	/// <summary>HTML to plain text: line breaks kept, tags dropped, images asked of the image getter.</summary>
	public static class Html
	{
		public interface IImageGetter : IJavaObject
		{
			Drawable GetDrawable(string source);
		}

		public interface ITagHandler : IJavaObject
		{
		}

		/// <summary>
		/// tagHandler is ignored and the result carries no spans; an image leaves no character
		/// behind, whereas Android inserts an object-replacement character holding an ImageSpan.
		/// </summary>
		public static ISpanned FromHtml(string source, IImageGetter imageGetter, ITagHandler tagHandler)
		{
			var text = Regex.Replace(source ?? "", @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"<img\s[^>]*src\s*=\s*[""']([^""']*)[""'][^>]*>", m =>
			{
				imageGetter?.GetDrawable(m.Groups[1].Value);
				return "";
			}, RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "<[^>]+>", "");
			return new SpannableString(System.Net.WebUtility.HtmlDecode(text));
		}
	}
}

namespace Android.Text.Style
{
	public class ForegroundColorSpan : Java.Lang.Object
	{
		public ForegroundColorSpan(Color color)
		{
			ForegroundColor = color;
		}

		public Color ForegroundColor { get; }
	}

	public class RelativeSizeSpan : Java.Lang.Object
	{
		public RelativeSizeSpan(float proportion)
		{
			SizeChange = proportion;
		}

		public float SizeChange { get; }
	}

	public class StyleSpan : Java.Lang.Object
	{
		public StyleSpan(TypefaceStyle style)
		{
			Style = style;
		}

		public TypefaceStyle Style { get; }
	}

	public class TypefaceSpan : Java.Lang.Object
	{
		public TypefaceSpan(string family)
		{
			Family = family;
		}

		public string Family { get; }
	}

	public class UnderlineSpan : Java.Lang.Object
	{
	}
}
