// Stand-in for Android.Views of Xamarin.Android (Mono.Android): View and ViewGroup with their events, layout
// params and measure specs, ContextThemeWrapper, menus, motion and key events. Views are made by
// LayoutInflater from the app's layout XML; there are no pixels: a view gets its width when it is laid out in a
// window (match_parent or a fixed width, below) and sizes are otherwise what measuring gives.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
	public class ContextThemeWrapper : ContextWrapper
	{
	}

	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	[Flags]
	public enum SoftInput
	{
		StateUnspecified = 0,
		AdjustResize = 16,
		AdjustPan = 32,
	}

	public enum MeasureSpecMode
	{
		Unspecified = 0,
		Exactly = 1073741824,
		AtMost = -2147483648,
	}

	public interface IViewParent : IJavaObject
	{
	}

	/// <summary>A view. The device reads its state and calls PerformClick / DispatchTouchEvent for taps.</summary>
	public class View : Java.Lang.Object
	{
		public const int NoId = -1;

		Context _context;
		ViewStates _visibility;
		bool _enabled = true;
		bool _pressed;
		ViewGroup.LayoutParams _layoutParams;
		IOnClickListener _onClickListener;
		IOnTouchListener _onTouchListener;
		readonly List<IOnLayoutChangeListener> _layoutChangeListeners = new List<IOnLayoutChangeListener>();
		Dictionary<int, Java.Lang.Object> _keyedTags;
		ViewTreeObserver _viewTreeObserver;
		bool _attached;

		public View(Context context)
		{
			_context = context;
			Id = NoId;
		}

		/// <summary>
		/// attrs and the style arguments are ignored here; Android's View reads its id, padding,
		/// visibility and other XML attributes in these constructors.
		/// </summary>
		public View(Context context, IAttributeSet attrs) : this(context)
		{
		}

		public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
		{
		}

		public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
		{
		}

		protected View(IntPtr javaReference, JniHandleOwnership transfer)
		{
			Id = NoId;
		}

		EventHandler _click;

		/// <summary>A click handler; adding one makes the view clickable, as SetOnClickListener does.</summary>
		public event EventHandler Click
		{
			add { _click += value; Clickable = true; }
			remove { _click -= value; }
		}

		public event EventHandler<TouchEventArgs> Touch;

		public virtual int Id { get; set; }

		public Context Context { get { return _context; } }

		public Resources Resources { get { return _context != null ? _context.Resources : Resources.App; } }

		public IViewParent Parent { get; internal set; }

		public virtual ViewStates Visibility
		{
			get { return _visibility; }
			set { _visibility = value; }
		}

		/// <summary>Shown on screen: visible itself and every parent visible.</summary>
		public bool IsShown
		{
			get
			{
				for (View view = this; view != null; view = view.Parent as View)
				{
					if (view.Visibility != ViewStates.Visible)
						return false;
				}
				return true;
			}
		}

		public virtual bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public bool Clickable { get; set; }

		public bool Focusable { get; set; }

		public bool FocusableInTouchMode { get; set; }

		public bool Pressed
		{
			get { return _pressed; }
			set
			{
				_pressed = value;
				DispatchSetPressed(value);
			}
		}

		public float Alpha { get; set; } = 1f;

		public string ContentDescription { get; set; }

		public Java.Lang.Object Tag { get; set; }

		public Drawable Background { get; set; }

		public ViewOutlineProvider OutlineProvider { get; set; }

		public bool ClipToOutline { get; set; }

		public bool IsInEditMode { get { return false; } }

		public virtual ViewGroup.LayoutParams LayoutParameters
		{
			get { return _layoutParams; }
			set
			{
				_layoutParams = value;
				RequestLayout();
			}
		}

		public int PaddingLeft { get; private set; }

		public int PaddingTop { get; private set; }

		public int PaddingRight { get; private set; }

		public int PaddingBottom { get; private set; }

		public int MeasuredWidth { get; private set; }

		public int MeasuredHeight { get; private set; }

		/// <summary>
		/// Left and Top are never set here, so they stay 0 and Right and Bottom equal Width and
		/// Height; Android sets them when the parent lays the view out.
		/// </summary>
		public int Left { get; private set; }

		public int Top { get; private set; }

		public int Right { get { return Left + Width; } }

		public int Bottom { get { return Top + Height; } }

		/// <summary>
		/// Width and Height are the measured size here; Android takes them from the bounds set by
		/// layout, which can differ from the measured size.
		/// </summary>
		public int Width { get { return MeasuredWidth; } }

		public int Height { get { return MeasuredHeight; } }

		public bool IsFocused { get; private set; }

		public bool IsAttachedToWindow { get { return _attached; } }

		/// <summary>A token while the view is in a window, else null.</summary>
		public IBinder WindowToken { get { return _attached ? WindowTokenBinder : null; } }

		static readonly Binder WindowTokenBinder = new Binder();

		public ViewTreeObserver ViewTreeObserver { get { return _viewTreeObserver ?? (_viewTreeObserver = new ViewTreeObserver()); } }

		public View RootView
		{
			get
			{
				View view = this;
				while (view.Parent is View parent)
					view = parent;
				return view;
			}
		}

		internal bool IsAttachedTo(View root)
		{
			return RootView == root;
		}

		public View FindViewById(int id)
		{
			return FindViewTraversal(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewTraversal(id);
		}

		internal virtual View FindViewTraversal(int id)
		{
			return Id == id ? this : null;
		}

		public void SetPadding(int left, int top, int right, int bottom)
		{
			PaddingLeft = left;
			PaddingTop = top;
			PaddingRight = right;
			PaddingBottom = bottom;
		}

		public void SetOnClickListener(IOnClickListener l)
		{
			_onClickListener = l;
			Clickable = true;
		}

		public void SetOnTouchListener(IOnTouchListener l)
		{
			_onTouchListener = l;
		}

		/// <summary>Whether a click handler or listener is set.</summary>
		public bool HasOnClickListeners { get { return _click != null || _onClickListener != null; } }

		/// <summary>A tap: the click handlers and listener run when the view is enabled.</summary>
		public virtual bool PerformClick()
		{
			// A disabled view returns false here without calling anything, whereas Android's
			// performClick still calls the listener; Android does its enabled check in touch
			// handling.
			if (!Enabled)
				return false;
			// Both the listener and the Click handlers run here; on Android the Click event is
			// carried by the view's single OnClickListener, so calling SetOnClickListener replaces
			// it.
			bool handled = false;
			if (_onClickListener != null)
			{
				_onClickListener.OnClick(this);
				handled = true;
			}
			if (_click != null)
			{
				_click(this, EventArgs.Empty);
				handled = true;
			}
			return handled;
		}

		/// <summary>Delivers a touch to the touch listener and Touch handlers.</summary>
		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			if (_onTouchListener != null && Enabled && _onTouchListener.OnTouch(this, e))
				return true;
			if (Touch != null)
			{
				var args = new TouchEventArgs(true, e);
				Touch(this, args);
				return args.Handled;
			}
			return false;
		}

		public void SetTag(int key, Java.Lang.Object tag)
		{
			(_keyedTags ?? (_keyedTags = new Dictionary<int, Java.Lang.Object>()))[key] = tag;
		}

		public Java.Lang.Object GetTag(int key)
		{
			return _keyedTags != null && _keyedTags.TryGetValue(key, out var tag) ? tag : null;
		}

		public void SetBackgroundResource(int resid)
		{
			Background = resid == 0 ? null : Resources.GetDrawable(resid);
		}

		public void SetBackgroundColor(Color color)
		{
			Background = new ColorDrawable(color);
		}

		public bool RequestFocus()
		{
			if (!Focusable && !FocusableInTouchMode && !(this is Android.Widget.EditText))
				return false;
			IsFocused = true;
			(_context as Android.App.Activity)?.SetFocus(this);
			return true;
		}

		public void ClearFocus()
		{
			IsFocused = false;
			if (_context is Android.App.Activity activity && activity.CurrentFocus == this)
				activity.SetFocus(null);
		}

		public bool Post(Action action)
		{
			return new Handler(Looper.MainLooper).Post(action);
		}

		public void AddOnLayoutChangeListener(IOnLayoutChangeListener listener)
		{
			_layoutChangeListeners.Add(listener);
		}

		public void RemoveOnLayoutChangeListener(IOnLayoutChangeListener listener)
		{
			_layoutChangeListeners.Remove(listener);
		}

		/// <summary>Lays the view out when it is in a window: a match_parent width takes the parent's (the screen's at the
		/// root), a fixed width is that width, others keep theirs; listeners hear each request with the new and old bounds.</summary>
		public virtual void RequestLayout()
		{
			// The layout runs at once and sets only the width; Android defers layout to the next
			// frame, measures both dimensions and calls layout-change listeners only when a layout
			// pass actually happens.
			int oldRight = Right;
			int width = _layoutParams == null || _layoutParams.Width == ViewGroup.LayoutParams.MatchParent ? (Parent as View)?.Width ?? Resources.DisplayMetrics.WidthPixels : _layoutParams.Width;
			if (_attached && width >= 0)
				MeasuredWidth = width;
			foreach (var listener in _layoutChangeListeners.ToArray())
				listener.OnLayoutChange(this, Left, Top, Right, Bottom, Left, Top, oldRight, Bottom);
		}

		/// <summary>
		/// Nothing is redrawn here and Draw runs only when a caller invokes it, whereas Android
		/// schedules a redraw.
		/// </summary>
		public void Invalidate()
		{
		}

		public void BringToFront()
		{
			// Removing and re-adding the view detaches and re-attaches it when it is attached,
			// firing OnDetachedFromWindow and OnAttachedToWindow, and reapplies its layout params;
			// Android's bringChildToFront only moves the child to the end of the list.
			if (Parent is ViewGroup parent)
			{
				parent.RemoveView(this);
				parent.AddView(this);
			}
		}

		/// <summary>Animations end at once: the last frame is applied, then AnimationEnd is raised.</summary>
		public void StartAnimation(Animation animation)
		{
			animation.RunToEnd();
		}

		public void Measure(int widthMeasureSpec, int heightMeasureSpec)
		{
			OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}

		/// <summary>A fixed layout width is the width; otherwise the spec's size (0 when unspecified).</summary>
		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension(_layoutParams != null && _layoutParams.Width >= 0 ? _layoutParams.Width : MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Unspecified ? 0 : MeasureSpec.GetSize(widthMeasureSpec),
				MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Unspecified ? 0 : MeasureSpec.GetSize(heightMeasureSpec));
		}

		protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		protected virtual void OnDraw(Canvas canvas)
		{
		}

		public virtual void Draw(Canvas canvas)
		{
			OnDraw(canvas);
		}

		protected virtual void OnFinishInflate()
		{
		}

		internal void PerformFinishInflate()
		{
			OnFinishInflate();
		}

		protected virtual void OnAttachedToWindow()
		{
		}

		protected virtual void OnDetachedFromWindow()
		{
		}

		protected virtual void DispatchSetPressed(bool pressed)
		{
		}

		/// <summary>Attaches or detaches this view (and its children) to a window.</summary>
		internal virtual void DispatchAttached(bool attached)
		{
			if (_attached == attached)
				return;
			_attached = attached;
			if (attached)
			{
				OnAttachedToWindow();
				RequestLayout();
			}
			else
				OnDetachedFromWindow();
		}

		public interface IOnClickListener : IJavaObject
		{
			void OnClick(View v);
		}

		public interface IOnTouchListener : IJavaObject
		{
			bool OnTouch(View v, MotionEvent e);
		}

		public interface IOnLayoutChangeListener : IJavaObject
		{
			void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom);
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }

			public MotionEvent Event { get; }
		}

		public static class MeasureSpec
		{
			const int ModeMask = unchecked((int)0xC0000000);

			public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
			{
				return (size & ~ModeMask) | ((int)mode & ModeMask);
			}

			public static MeasureSpecMode GetMode(int measureSpec)
			{
				return (MeasureSpecMode)(measureSpec & ModeMask);
			}

			public static int GetSize(int measureSpec)
			{
				return measureSpec & ~ModeMask;
			}
		}
	}

	/// <summary>A view holding children.</summary>
	public class ViewGroup : View, IViewParent
	{
		readonly List<View> _children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public int ChildCount { get { return _children.Count; } }

		public View GetChildAt(int index)
		{
			return index >= 0 && index < _children.Count ? _children[index] : null;
		}

		public int IndexOfChild(View child)
		{
			return _children.IndexOf(child);
		}

		public void AddView(View child)
		{
			AddView(child, -1);
		}

		public void AddView(View child, int index)
		{
			AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
		}

		public void AddView(View child, LayoutParams @params)
		{
			AddView(child, -1, @params);
		}

		public virtual void AddView(View child, int index, LayoutParams @params)
		{
			// Android throws IllegalStateException with this message, so code that catches that
			// type will not catch this RuntimeException.
			if (child.Parent != null)
				throw new Java.Lang.RuntimeException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.LayoutParameters = CheckLayoutParams(@params) ? @params : GenerateLayoutParams(@params);
			child.Parent = this;
			// An index past the end appends here, whereas Android throws
			// IndexOutOfBoundsException.
			if (index < 0 || index > _children.Count)
				_children.Add(child);
			else
				_children.Insert(index, child);
			if (IsAttachedToWindow)
				child.DispatchAttached(true);
		}

		public virtual void RemoveView(View view)
		{
			RemoveViewAt(_children.IndexOf(view));
		}

		public virtual void RemoveViewAt(int index)
		{
			if (index < 0 || index >= _children.Count)
				return;
			var child = _children[index];
			_children.RemoveAt(index);
			child.Parent = null;
			if (IsAttachedToWindow)
				child.DispatchAttached(false);
		}

		public virtual void RemoveAllViews()
		{
			while (_children.Count > 0)
				RemoveViewAt(_children.Count - 1);
		}

		internal override View FindViewTraversal(int id)
		{
			if (Id == id)
				return this;
			foreach (var child in _children)
			{
				var found = child.FindViewTraversal(id);
				if (found != null)
					return found;
			}
			return null;
		}

		internal override void DispatchAttached(bool attached)
		{
			if (IsAttachedToWindow == attached)
				return;
			base.DispatchAttached(attached);
			foreach (var child in _children.ToArray())
				child.DispatchAttached(attached);
		}

		protected override void DispatchSetPressed(bool pressed)
		{
			foreach (var child in _children)
			{
				if (!pressed || (!child.Clickable && !child.HasOnClickListeners))
					child.Pressed = pressed;
			}
		}

		protected void MeasureChildren(int widthMeasureSpec, int heightMeasureSpec)
		{
			foreach (var child in _children)
			{
				if (child.Visibility != ViewStates.Gone)
				{
					var lp = child.LayoutParameters;
					child.Measure(GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight, lp != null ? lp.Width : LayoutParams.WrapContent),
						GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom, lp != null ? lp.Height : LayoutParams.WrapContent));
				}
			}
		}

		/// <summary>Android's rule for the spec a child gets from its parent's spec and its own size.</summary>
		public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
		{
			var specMode = MeasureSpec.GetMode(spec);
			int size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
			if (childDimension >= 0)
				return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
			if (specMode == MeasureSpecMode.Unspecified)
				return MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
			if (childDimension == LayoutParams.MatchParent)
				return MeasureSpec.MakeMeasureSpec(size, specMode);
			return MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.AtMost);
		}

		protected virtual LayoutParams GenerateDefaultLayoutParams()
		{
			return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
		}

		/// <summary>Layout params of this group's kind made from the XML's (or another group's) params.</summary>
		protected internal virtual LayoutParams GenerateLayoutParams(LayoutParams p)
		{
			return new LayoutParams(p);
		}

		protected virtual bool CheckLayoutParams(LayoutParams p)
		{
			return p != null;
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int FillParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public LayoutParams(LayoutParams source)
			{
				Width = source.Width;
				Height = source.Height;
			}

			public int Width { get; set; }

			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height)
			{
			}

			public MarginLayoutParams(LayoutParams source) : base(source)
			{
				if (source is MarginLayoutParams margins)
					SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
			}

			public int LeftMargin { get; set; }

			public int TopMargin { get; set; }

			public int RightMargin { get; set; }

			public int BottomMargin { get; set; }

			public void SetMargins(int left, int top, int right, int bottom)
			{
				LeftMargin = left;
				TopMargin = top;
				RightMargin = right;
				BottomMargin = bottom;
			}
		}
	}

	public class ViewTreeObserver : Java.Lang.Object
	{
		public event EventHandler ScrollChanged;

		internal void DispatchScrollChanged()
		{
			ScrollChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public abstract class ViewOutlineProvider : Java.Lang.Object
	{
		public abstract void GetOutline(View view, Outline outline);
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
	}

	public sealed class MotionEvent : Java.Lang.Object
	{
		public MotionEvent(MotionEventActions action, float x, float y)
		{
			Action = action;
			RawX = x;
			RawY = y;
		}

		public MotionEventActions Action { get; }

		public float RawX { get; }

		public float RawY { get; }

		/// <summary>
		/// X and Y equal the raw screen coordinates here; Android's GetX and GetY are relative to
		/// the view that receives the event.
		/// </summary>
		public float GetX()
		{
			return RawX;
		}

		public float GetY()
		{
			return RawY;
		}
	}

	public sealed class KeyEvent : Java.Lang.Object
	{
	}

	public interface IMenuItem : IJavaObject
	{
		int ItemId { get; }

		string TitleFormatted { get; }

		bool IsVisible { get; }

		bool IsEnabled { get; }

		IMenuItem SetVisible(bool visible);

		IMenuItem SetEnabled(bool enabled);
	}

	public interface IMenu : IJavaObject
	{
		IMenuItem FindItem(int id);

		int Size();

		IMenuItem GetItem(int index);

		IMenuItem Add(int groupId, int itemId, int order, string title);

		void Clear();
	}

	/// <summary>An options menu item, from a menu XML file.</summary>
	public sealed class MenuItem : Java.Lang.Object, IMenuItem
	{
		internal MenuItem(int itemId, string title)
		{
			ItemId = itemId;
			TitleFormatted = title;
		}

		public int ItemId { get; }

		public string TitleFormatted { get; }

		public bool IsVisible { get; private set; } = true;

		public bool IsEnabled { get; private set; } = true;

		public IMenuItem SetVisible(bool visible)
		{
			IsVisible = visible;
			return this;
		}

		public IMenuItem SetEnabled(bool enabled)
		{
			IsEnabled = enabled;
			return this;
		}
	}

	/// <summary>An options menu: the items of an activity's action bar.</summary>
	public sealed class Menu : Java.Lang.Object, IMenu
	{
		readonly List<IMenuItem> _items = new List<IMenuItem>();

		public IMenuItem FindItem(int id)
		{
			return _items.Find(item => item.ItemId == id);
		}

		public int Size()
		{
			return _items.Count;
		}

		public IMenuItem GetItem(int index)
		{
			return _items[index];
		}

		/// <summary>
		/// groupId and order are ignored, so items stay in insertion order; Android sorts menu
		/// items by their order.
		/// </summary>
		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new MenuItem(itemId, title);
			_items.Add(item);
			return item;
		}

		public void Clear()
		{
			_items.Clear();
		}
	}

	/// <summary>Fills a menu from Resources/menu/NAME.xml: each item's id and title.</summary>
	public class MenuInflater : Java.Lang.Object
	{
		readonly Context _context;

		public MenuInflater(Context context)
		{
			_context = context;
		}

		public void Inflate(int menuRes, IMenu menu)
		{
			var resources = _context.Resources;
			var document = resources.LoadXml("Menu", menuRes);
			// Descendants flattens the items of nested submenus into this one menu, and attributes
			// other than id, title, visible and enabled (icon, showAsAction, checkable) are
			// ignored; Android builds a SubMenu for nested items.
			foreach (var element in document.Descendants("item"))
			{
				var id = Resources.AndroidAttribute(element, "id");
				var title = Resources.AndroidAttribute(element, "title");
				var item = menu.Add(0, id == null ? View.NoId : resources.GetIdentifierForReference(id), 0, title == null ? null : resources.ResolveText(title));
				var visible = Resources.AndroidAttribute(element, "visible");
				if (visible != null)
					item.SetVisible(visible == "true");
				var enabled = Resources.AndroidAttribute(element, "enabled");
				if (enabled != null)
					item.SetEnabled(enabled == "true");
			}
		}
	}
}

namespace Android.Views.InputMethods
{
	[Flags]
	public enum HideSoftInputFlags
	{
		None = 0,
		ImplicitOnly = 1,
		NotAlways = 2,
	}

	[Flags]
	public enum ShowFlags
	{
		Implicit = 1,
		Forced = 2,
	}

	public enum ImeAction
	{
		Unspecified = 0,
		None = 1,
		Go = 2,
		Search = 3,
		Send = 4,
		Next = 5,
		Done = 6,
	}

	/// <summary>The soft keyboard: the device only keeps whether it is shown.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		/// <summary>
		/// windowToken and flags are ignored, so the keyboard is hidden for any token, null
		/// included; Android checks the token against the window that has input focus.
		/// </summary>
		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			bool wasShown = DeviceRuntime.KeyboardShown;
			DeviceRuntime.KeyboardShown = false;
			return wasShown;
		}

		public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
		{
			DeviceRuntime.KeyboardShown = !DeviceRuntime.KeyboardShown;
		}
	}
}

namespace Android.Views.Animations
{
	public interface IInterpolator : IJavaObject
	{
		float GetInterpolation(float input);
	}

	public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
	{
		public float GetInterpolation(float input)
		{
			return (float)(Math.Cos((input + 1) * Math.PI) / 2.0f) + 0.5f;
		}
	}

	public class Transformation : Java.Lang.Object
	{
	}

	/// <summary>An animation; on the device it jumps to its last frame when started.</summary>
	public class Animation : Java.Lang.Object
	{
		public long Duration { get; set; }

		public IInterpolator Interpolator { get; set; }

		public event EventHandler<AnimationEndEventArgs> AnimationEnd;

		protected virtual void ApplyTransformation(float interpolatedTime, Transformation t)
		{
		}

		public virtual bool WillChangeBounds()
		{
			return true;
		}

		internal void RunToEnd()
		{
			ApplyTransformation(Interpolator != null ? Interpolator.GetInterpolation(1f) : 1f, new Transformation());
			AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
		}

		public class AnimationEndEventArgs : EventArgs
		{
			public AnimationEndEventArgs(Animation animation)
			{
				Animation = animation;
			}

			public Animation Animation { get; }
		}
	}
}
