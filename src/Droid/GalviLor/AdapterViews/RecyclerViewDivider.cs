/*
 * An item decoration that opens a gap before each item, plus one after the last item, in a
 * LinearLayoutManager list and paints a divider in it. The divider is a solid color rectangle, or
 * a drawable tinted with that color. Size, color and drawable can each be set directly or as a
 * resource ID. Resource IDs are resolved against the RecyclerView's context on the next
 * GetItemOffsets or OnDraw and then cached through per-value resolved flags. SkipFirst and
 * SkipLast apply to both the gaps and the painting; the extra skip indices only stop painting.
 */
using Android.Content;
using Android.Content.Res;
using Android.Support.V7.Widget;
using Android.Support.V4.Content;
using Android.Graphics;
using Android.Support.V4.Content.Res;
using Android.Views;
using Android.Graphics.Drawables;
using System.Collections.Generic;

namespace Zalvidor.Droid.GalviLor.AdapterViews
{
	public class RecyclerViewDivider : RecyclerView.ItemDecoration
	{
		private int						_colorRes;	// XML property 
		private int						_sizeRes;	// XML property

		private int						_drawableRes;

		private int						_size;
		private Android.Graphics.Color	_color	= Color.Transparent;
		private Drawable				_drawable;

		/// <summary>
		/// A value counts as resolved once it is set directly or looked up; assigning a different
		/// resource ID clears its flag.
		/// </summary>
		private bool _sizeResolved;
		private bool _colorResolved;
		private bool _drawableResolved;

		private Paint	_paint;
		private Rect	_rect;

		private List<int> _skipIndices = new List<int>();

		/// <summary>
		/// Paint and rect are created first because the color path writes to _paint; the
		/// two-argument constructor runs this one before setting the color resource.
		/// </summary>
		public RecyclerViewDivider(int sizeRes)
		{
			_paint	= new Paint();
			_rect	= new Rect();

			DividerSizeResource = sizeRes;
		}

		public RecyclerViewDivider(int sizeRes, int colorRes) : this(sizeRes)
		{
			DividerColorResource = colorRes;
		}

		/// <summary>
		/// Positions below SkipFirst get no leading divider. The first SkipLast check is pos &lt;=
		/// count - SkipLast, and the trailing divider is drawn only when SkipLast is 0.
		/// </summary>
		public int SkipFirst { get; set; }
		public int SkipLast { get; set; }
		public void AddSkipIndex(int index) => _skipIndices.Add(index);
		public void AddSkipIndexRange(ICollection<int> range) => _skipIndices.AddRange(range);

		public int DividerSize
		{
			get { return _size; }
			set
			{
				// Clearing the resource ID keeps ResolveParams from overwriting the direct value
				// later.
				_sizeRes = 0;
				ResolveSizeTo(value);
			}
		}

		public int DividerSizeResource
		{
			get { return _sizeRes; }
			set
			{
				var oldSizeRes = _sizeRes;
				_sizeRes = value;
				// ID 0 resolves to size 0 at once. Otherwise the flag stays set only if the ID is
				// unchanged: if A was resolved and B is assigned, B is looked up on the next draw.
				if (_sizeRes == 0)
					ResolveSizeTo(0);
				else
					_sizeResolved = _sizeResolved && oldSizeRes == _sizeRes;
			}
		}

		public Color DividerColor
		{
			get { return _color; }
			set
			{
				_colorRes = 0;
				ResolveColorTo(value);
			}
		}

		public int DividerColorResource
		{
			get { return _colorRes; }
			set
			{
				var oldColorRes = _colorRes;
				_colorRes = value;
				// ID 0 resolves to transparent at once; a changed ID is looked up later.
				if (_colorRes == 0)
					ResolveColorTo(Color.Transparent);
				else
					_colorResolved = _colorResolved && oldColorRes == _colorRes;
			}
		}

		public Drawable Drawable
		{
			get { return _drawable; }
			set
			{
				_drawableRes = 0;
				ResolveDrawableTo(value);
			}

		}

		public int DrawableResource
		{
			get { return _drawableRes; }
			set
			{
				var oldDrawableRes = _drawableRes;
				_drawableRes = value;
				// ID 0 resolves to no drawable, which returns drawing to the plain rectangle.
				if (_drawableRes == 0)
					ResolveDrawableTo(null);
				else 
					_drawableResolved = _drawableResolved && oldDrawableRes == _drawableRes;
			}
		}

		private void ResolveParams(Context context)
		{
			// Returns early when everything is cached, so resources are looked up only after a
			// change.
			if (_colorResolved && _sizeResolved && _drawableResolved)
				return;

			var res = context.Resources;

			// ContextCompat.GetColor returns a packed ARGB int, which is wrapped in a Color.
			if (!_colorResolved) ResolveColorTo(_colorRes == 0 ? Color.Transparent : new Color(ContextCompat.GetColor(context, _colorRes)));
			if (!_sizeResolved) ResolveSizeTo(_sizeRes == 0 ? 0 : res.GetDimensionPixelSize(_sizeRes));
			if (!_drawableResolved) ResolveDrawableTo(_drawableRes == 0 ? null : ResourcesCompat.GetDrawable(res, _drawableRes, context.Theme));
		}

		private void ResolveSizeTo(int size)
		{
			_size = size;
			_sizeResolved = true;
		}

		/// <summary>
		/// Updates the paint and reapplies the tint to any drawable.
		/// </summary>
		private void ResolveColorTo(Color color)
		{
			_color = color;
			_colorResolved = true;

			_paint.Color = _color;

			SetColorFilter();
		}

		private void ResolveDrawableTo(Drawable drawable)
		{
			_drawable = drawable;
			_drawableResolved = true;

			SetColorFilter();
		}

		private void SetColorFilter()
		{
			// A tint is applied only when both color and drawable are resolved and a drawable
			// exists. Transparent clears the tint; any other color recolors the drawable's visible
			// pixels using SrcAtop.
			if (_drawableResolved && _colorResolved && _drawable != null)
			{
				if (_color == Color.Transparent)
					_drawable.SetColorFilter(null);
				else
					_drawable.SetColorFilter( _color, PorterDuff.Mode.SrcAtop );
			}
		}

		public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
		{
			ResolveParams(parent.Context);

			// state.ItemCount counts every item in the list, while ChildCount counts only the
			// children currently laid out.
			var size = state.ItemCount;
			var orientation = GetOrientation(parent);

			var reverse = IsReverseLayout(parent);

			var childCount = parent.ChildCount;

			// iterate over whole element
			for (int i = 0; i < childCount; i++)
			{
				var child = parent.GetChildAt(i);
				var childPosition = parent.GetChildLayoutPosition(child);

				var layoutParams = (RecyclerView.LayoutParams)child.LayoutParameters;

				// draw before
				if (childPosition >= SkipFirst && childPosition <= size - SkipLast && !_skipIndices.Contains(childPosition) )
				{
					// The divider spans the child's full width, or full height when horizontal,
					// and only its position along the list axis is moved below.
					var top		= child.Top;
					var bottom	= child.Bottom;
					var left	= child.Left;
					var right	= child.Right;

					if (orientation == RecyclerView.Vertical)
					{
						// The divider sits just above the top margin, in the gap opened by
						// GetItemOffsets; with reverse layout that gap is below the bottom margin.
						bottom = reverse ? bottom + layoutParams.BottomMargin + _size : top - layoutParams.TopMargin;
						top = bottom - _size;
					}
					else
					{
						// Horizontal version of the same rule: the divider ends at the left margin
						// edge, or starts after the right margin when the layout is reversed.
						right = reverse ? right + layoutParams.RightMargin + _size : left - layoutParams.LeftMargin;
						left = right - _size;
					}

					DrawDivider(c, left, top, right, bottom);
				}

				// draw after last item
				if (childPosition == size - 1 && SkipLast == 0 && SkipFirst <= size)
				{
					// Only the last item gets a second divider, placed past its far margin.
					var top		= child.Top;
					var bottom	= child.Bottom;
					var left	= child.Left;
					var right	= child.Right;

					if (orientation == RecyclerView.Vertical)
					{
						// Normally the divider starts below the bottom margin; when reversed, it
						// ends above the top margin.
						top = reverse ? top - layoutParams.TopMargin - _size : bottom + layoutParams.BottomMargin;
						bottom = top + _size;
					}
					else
					{
						left = reverse ? left - layoutParams.LeftMargin - _size : right + layoutParams.RightMargin;
						right = left + _size;
					}

					DrawDivider(c, left, top, right, bottom);
				}
			}
		}

		private void DrawDivider(Canvas c, int left, int top, int right, int bottom)
		{
			_rect.Set(left, top, right, bottom);

			// A drawable takes precedence over the paint; its bounds are reset for every divider
			// drawn.
			if (_drawable == null)
			{
				c.DrawRect(_rect, _paint);
			}
			else
			{
				_drawable.Bounds = _rect;
				_drawable.Draw(c);
			}
		}

		public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
		{
			ResolveParams(parent.Context);

			var itemCount = state.ItemCount;

			var pos = parent.GetChildLayoutPosition(view);

			var orientation = GetOrientation(parent);

		    var reverse = IsReverseLayout(parent);

			var top = 0;
			var bottom = 0;
			var left = 0;
			var right = 0;

			// Example with 5 items, SkipFirst 1 and SkipLast 0: positions 1–4 get a leading gap of
			// _size, and position 4 also gets a trailing gap because it is the last item.
			if (pos >= SkipFirst && pos <= itemCount - SkipLast)
			{
				if (orientation == RecyclerView.Vertical)	top		= _size;
				else										left	= _size;
			}

			if (pos == itemCount - 1 && SkipLast == 0 && SkipFirst <= itemCount)
			{
				if (orientation == RecyclerView.Vertical)	bottom	= _size;
				else 										right	= _size;
			}

			// In a reversed layout each side is swapped with its opposite, so the leading gap
			// moves to the bottom or right, matching where OnDraw paints it.
			if (!reverse)	outRect.Set(left, top, right, bottom);
			else			outRect.Set(right, bottom, left, top);
		}


		/// <summary>
		/// Both OnDraw and GetItemOffsets call this, so any other layout manager throws on first
		/// use.
		/// </summary>
		private bool IsReverseLayout(RecyclerView parent)
		{
			if (parent.GetLayoutManager() is LinearLayoutManager)
				return ((LinearLayoutManager)parent.GetLayoutManager()).ReverseLayout;

			throw new RecyclerViewDividerException("RecyclerViewDivider currently only supports LinearLayoutManager.");
		}

		private int GetOrientation(RecyclerView parent)
		{
			if (parent.GetLayoutManager() is LinearLayoutManager)
				return ((LinearLayoutManager)parent.GetLayoutManager()).Orientation;

			throw new RecyclerViewDividerException("RecyclerViewDivider currently only supports LinearLayoutManager.");
		}
	}
}
