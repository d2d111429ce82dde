// Stand-in for Android.Widget of Xamarin.Android (Mono.Android): the widgets the app's layouts and code use,
// with their events, and Toast. The device reads their state and raises their events.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context)
		{
		}

		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
		{
			return new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
		}

		protected internal override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p)
		{
			return new LayoutParams(p);
		}

		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p)
		{
			return p is LayoutParams;
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public LayoutParams(ViewGroup.LayoutParams source) : base(source)
			{
			}
		}
	}

	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1,
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Orientation Orientation { get; set; }

		protected internal override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p)
		{
			return new LayoutParams(p);
		}

		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p)
		{
			return p is LayoutParams;
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public LayoutParams(ViewGroup.LayoutParams source) : base(source)
			{
			}

			public float Weight { get; set; }
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context)
		{
		}

		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected internal override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p)
		{
			return new LayoutParams(p);
		}

		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p)
		{
			return p is LayoutParams;
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public LayoutParams(ViewGroup.LayoutParams source) : base(source)
			{
			}
		}
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context)
		{
		}

		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView(Context context) : base(context)
		{
		}

		public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class Space : View
	{
		public Space(Context context) : base(context)
		{
		}

		public Space(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context)
		{
		}

		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public bool Indeterminate { get; set; } = true;

		/// <summary>
		/// Progress is stored as given, with no clamp to 0 and Max, unlike Android's ProgressBar,
		/// which keeps it within that range.
		/// </summary>
		public int Progress { get; set; }

		public int Max { get; set; } = 100;
	}

	/// <summary>Shows a picture; there are no pixels, so it keeps what it shows as text in Source.</summary>
	public class ImageView : View
	{
		Drawable _drawable;

		public ImageView(Context context) : base(context)
		{
		}

		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>What the view shows: "@drawable/name", a URL or file the image was loaded from, or null.</summary>
		public string Source { get; set; }

		public Drawable Drawable { get { return _drawable; } }

		public void SetImageResource(int resId)
		{
			_drawable = resId == 0 ? null : Resources.GetDrawable(resId);
			Source = _drawable?.Source;
		}

		public void SetImageDrawable(Drawable drawable)
		{
			_drawable = drawable;
			Source = drawable?.Source;
		}

		public void SetImageBitmap(Bitmap bitmap)
		{
			_drawable = bitmap == null ? null : new BitmapDrawable(bitmap);
			Source = _drawable?.Source;
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context)
		{
		}

		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	/// <summary>Shows text; typing on the device sets Text, which tells the watchers.</summary>
	public class TextView : View
	{
		string _text = "";
		ICharSequence _formatted;
		readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
		IInputFilter[] _filters = new IInputFilter[0];
		IOnEditorActionListener _editorActionListener;

		public TextView(Context context) : base(context)
		{
		}

		public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public event EventHandler<TextChangedEventArgs> TextChanged;

		public event EventHandler<EditorActionEventArgs> EditorAction;

		public virtual string Text
		{
			get { return _text; }
			set { SetText(value, BufferType.Normal); }
		}

		public ICharSequence TextFormatted
		{
			get { return _formatted ?? new Java.Lang.String(_text); }
			set { SetText(value, BufferType.Normal); }
		}

		public string Hint { get; set; }

		public Color CurrentTextColor { get; private set; }

		public float TextSize { get; private set; }

		public Typeface Typeface { get; set; }

		public PaintFlags PaintFlags { get; set; }

		public bool CursorVisible { get; private set; } = true;

		/// <summary>
		/// Counts only lines split on '\n', with no wrapping by width; Android's LineCount counts
		/// the lines of the laid-out text and gives 0 before layout.
		/// </summary>
		public int LineCount { get { return _text.Length == 0 ? 0 : _text.Split('\n').Length; } }

		public void SetText(string text, BufferType type)
		{
			ApplyText(text ?? "", null);
		}

		public void SetText(ICharSequence text, BufferType type)
		{
			ApplyText(text?.ToString() ?? "", text);
		}

		void ApplyText(string text, ICharSequence formatted)
		{
			// Only InputFilterLengthFilter is applied here, by cutting the text to Max characters,
			// and every other filter is skipped; Android runs each filter's Filter method on the
			// new text.
			foreach (var filter in _filters)
			{
				if (filter is InputFilterLengthFilter length && text.Length > length.Max)
				{
					text = text.Substring(0, length.Max);
					formatted = null;
				}
			}
			var old = _text;
			var before = new Java.Lang.String(old);
			foreach (var watcher in _watchers.ToArray())
				watcher.BeforeTextChanged(before, 0, old.Length, text.Length);
			_text = text;
			_formatted = formatted;
			var now = new Java.Lang.String(text);
			foreach (var watcher in _watchers.ToArray())
				watcher.OnTextChanged(now, 0, old.Length, text.Length);
			TextChanged?.Invoke(this, new TextChangedEventArgs(now, 0, old.Length, text.Length));
			if (_watchers.Count > 0)
			{
				var editable = new SpannableStringBuilder(text);
				foreach (var watcher in _watchers.ToArray())
					watcher.AfterTextChanged(editable);
			}
		}

		public void SetTextColor(Color color)
		{
			CurrentTextColor = color;
		}

		public void SetTextSize(ComplexUnitType unit, float size)
		{
			TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
		}

		/// <summary>
		/// The style argument is ignored and only the typeface is stored; Android applies the style
		/// and can give the typeface a synthetic bold or italic.
		/// </summary>
		public void SetTypeface(Typeface tf, TypefaceStyle style)
		{
			Typeface = tf;
		}

		public void AddTextChangedListener(ITextWatcher watcher)
		{
			_watchers.Add(watcher);
		}

		public void RemoveTextChangedListener(ITextWatcher watcher)
		{
			_watchers.Remove(watcher);
		}

		public void SetFilters(IInputFilter[] filters)
		{
			_filters = filters ?? new IInputFilter[0];
		}

		/// <summary>
		/// The body is empty, so no drawables are kept around the text; Android sets them as the
		/// view's compound drawables at their intrinsic bounds.
		/// </summary>
		public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
		{
		}

		public void SetCursorVisible(bool visible)
		{
			CursorVisible = visible;
		}

		public void SetOnEditorActionListener(IOnEditorActionListener l)
		{
			_editorActionListener = l;
		}

		/// <summary>The keyboard's action key (e.g. Search) pressed in this view.</summary>
		public void OnEditorAction(ImeAction actionCode)
		{
			if (_editorActionListener != null && _editorActionListener.OnEditorAction(this, actionCode, null))
				return;
			EditorAction?.Invoke(this, new EditorActionEventArgs(true, actionCode, null));
		}

		public enum BufferType
		{
			Normal = 0,
			Spannable = 1,
			Editable = 2,
		}

		public interface IOnEditorActionListener : IJavaObject
		{
			bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
		}

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
			{
				Handled = handled;
				ActionId = actionId;
				Event = e;
			}

			public bool Handled { get; set; }

			public ImeAction ActionId { get; }

			public KeyEvent Event { get; }
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
			Focusable = true;
		}

		public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Focusable = true;
		}

		public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Focusable = true;
		}

		protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
			Clickable = true;
		}

		public Button(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Clickable = true;
		}

		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Clickable = true;
		}

		protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	/// <summary>A two-state button: a tap toggles Checked, which raises CheckedChange.</summary>
	public class CompoundButton : Button
	{
		bool _checked;

		public CompoundButton(Context context) : base(context)
		{
		}

		public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public virtual bool Checked
		{
			get { return _checked; }
			set
			{
				if (_checked == value)
					return;
				_checked = value;
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
			}
		}

		public void Toggle()
		{
			Checked = !Checked;
		}

		public override bool PerformClick()
		{
			if (!Enabled)
				return false;
			Toggle();
			base.PerformClick();
			return true;
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked)
			{
				IsChecked = isChecked;
			}

			public bool IsChecked { get; }
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context)
		{
		}

		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class Switch : CompoundButton
	{
		public Switch(Context context) : base(context)
		{
		}

		public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	/// <summary>Picks a number between MinValue and MaxValue; the device changes it with PerformValueChange.</summary>
	public class NumberPicker : LinearLayout
	{
		int _value;

		public NumberPicker(Context context) : base(context)
		{
		}

		public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<ValueChangeEventArgs> ValueChanged;

		/// <summary>
		/// Setting MinValue or MaxValue here leaves the current Value as it is, while Android moves
		/// Value into the new range.
		/// </summary>
		public int MinValue { get; set; }

		public int MaxValue { get; set; }

		public int Value
		{
			get { return _value; }
			// Here an out-of-range value is always clamped, while Android's NumberPicker wraps it
			// around the range when the selector wheel wraps.
			set { _value = System.Math.Max(MinValue, System.Math.Min(MaxValue, value)); }
		}

		/// <summary>The user scrolls the wheel to a value: it is set and ValueChanged is raised.</summary>
		public void PerformValueChange(int newValue)
		{
			int old = _value;
			Value = newValue;
			if (old != _value)
				ValueChanged?.Invoke(this, new ValueChangeEventArgs(old, _value));
		}

		public class ValueChangeEventArgs : EventArgs
		{
			public ValueChangeEventArgs(int oldVal, int newVal)
			{
				OldVal = oldVal;
				NewVal = newVal;
			}

			public int OldVal { get; }

			public int NewVal { get; }
		}
	}

	public enum ToastLength
	{
		Short = 0,
		Long = 1,
	}

	/// <summary>A short message; the device lists toasts shown since the last screen.</summary>
	public class Toast : Java.Lang.Object
	{
		readonly string _text;

		Toast(string text)
		{
			_text = text;
		}

		/// <summary>
		/// The context and duration are ignored, and only the text is kept.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast(text);
		}

		public static Toast MakeText(Context context, int resId, ToastLength duration)
		{
			return new Toast(context.Resources.GetString(resId));
		}

		public void Show()
		{
			// Show only records the text in DeviceRuntime.Toasts and displays nothing; Android
			// shows the message on screen for the chosen duration.
			DeviceRuntime.Toasts.Add(_text);
		}
	}
}
