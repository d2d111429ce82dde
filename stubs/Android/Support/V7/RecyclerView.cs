// Stand-in for the Android Support library v7 RecyclerView (Xamarin.Android.Support.v7.RecyclerView): RecyclerView
// with its adapter, view holders, data observers, layout managers, decorations, scroll listeners and
// ItemTouchHelper. The device's screen is tall enough for every item: after each change (a layout pass on the
// main looper) every item is bound and a child view of the RecyclerView.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
	public class RecyclerView : ViewGroup
	{
		public const int Horizontal = 0;
		public const int Vertical = 1;
		public const int NoPosition = -1;
		public const int ScrollStateIdle = 0;

		Adapter _adapter;
		LayoutManager _layoutManager;
		readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
		readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
		readonly List<ViewHolder> _holders = new List<ViewHolder>();
		readonly RecyclerObserver _observer;
		bool _layoutPosted;

		public RecyclerView(Context context) : this(context, null)
		{
		}

		public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			_observer = new RecyclerObserver(this);
		}

		/// <summary>The ItemTouchHelper attached to this list, if any (the device drags items through it).</summary>
		public Helper.ItemTouchHelper ItemTouchHelper { get; internal set; }

		public void SetAdapter(Adapter adapter)
		{
			_adapter?.UnregisterAdapterDataObserver(_observer);
			_adapter = adapter;
			_adapter?.RegisterAdapterDataObserver(_observer);
			foreach (var holder in _holders)
				RemoveView(holder.ItemView);
			_holders.Clear();
			RequestListLayout();
		}

		public Adapter GetAdapter()
		{
			return _adapter;
		}

		public void SetLayoutManager(LayoutManager layout)
		{
			// Here a layout manager that already belongs to another RecyclerView is taken without
			// a check, and the previous manager keeps pointing at this list. The library throws
			// IllegalArgumentException in the first case and detaches the previous manager.
			_layoutManager = layout;
			if (layout != null)
				layout.RecyclerView = this;
			RequestListLayout();
		}

		public LayoutManager GetLayoutManager()
		{
			return _layoutManager;
		}

		public void AddItemDecoration(ItemDecoration decor)
		{
			_decorations.Add(decor);
			RequestListLayout();
		}

		public void AddOnScrollListener(OnScrollListener listener)
		{
			_scrollListeners.Add(listener);
		}

		public void RemoveOnScrollListener(OnScrollListener listener)
		{
			_scrollListeners.Remove(listener);
		}

		/// <summary>Every item is on screen, so the list never scrolls away from its top.</summary>
		public int ComputeVerticalScrollOffset()
		{
			return 0;
		}

		/// <summary>
		/// A view that is not one of the current item views gives null in this stub. The library
		/// throws IllegalArgumentException when the view's parent is a different view.
		/// </summary>
		public ViewHolder GetChildViewHolder(Android.Views.View child)
		{
			return _holders.FirstOrDefault(h => h.ItemView == child);
		}

		public int GetChildLayoutPosition(Android.Views.View child)
		{
			var holder = GetChildViewHolder(child);
			return holder != null ? holder.LayoutPosition : NoPosition;
		}

		public ViewHolder FindViewHolderForAdapterPosition(int position)
		{
			return _holders.FirstOrDefault(h => h.AdapterPosition == position);
		}

		internal int ItemCount { get { return _adapter?.ItemCount ?? 0; } }

		internal void RequestListLayout()
		{
			if (_layoutPosted)
				return;
			_layoutPosted = true;
			Post(LayoutItems);
		}

		/// <summary>A layout pass: binds every item, reusing holders of the same view type.</summary>
		void LayoutItems()
		{
			_layoutPosted = false;
			if (_adapter == null || _layoutManager == null)
				return;
			var old = _holders.ToList();
			_holders.Clear();
			foreach (var holder in old)
				RemoveView(holder.ItemView);
			int count = _adapter.ItemCount;
			var state = new State(count);
			for (int position = 0; position < count; position++)
			{
				int viewType = _adapter.GetItemViewType(position);
				var holder = old.FirstOrDefault(h => h.ItemViewType == viewType);
				if (holder != null)
					old.Remove(holder);
				else
				{
					holder = _adapter.OnCreateViewHolder(this, viewType);
					holder.ItemViewType = viewType;
				}
				holder.Owner = this;
				holder.AdapterPosition = position;
				holder.LayoutPosition = position;
				_holders.Add(holder);
				_adapter.OnBindViewHolder(holder, position);
				var lp = holder.ItemView.LayoutParameters;
				AddView(holder.ItemView, _layoutManager.IsReversed ? 0 : -1, lp is LayoutParams ? lp : new LayoutParams(lp ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)));
				// Each decoration writes its offsets into a throwaway Rect, so in this stub they
				// never change where the item sits. The library adds the offsets around the item
				// when it lays it out.
				foreach (var decoration in _decorations)
					decoration.GetItemOffsets(new Rect(), holder.ItemView, this, state);
			}
			foreach (var holder in old)
				holder.Owner = null;
			foreach (var listener in _scrollListeners.ToArray())
				listener.OnScrolled(this, 0, 0);
		}

		/// <summary>Keeps holders' adapter positions right until the next layout pass.</summary>
		internal void OffsetPositions(int start, int delta)
		{
			foreach (var holder in _holders)
			{
				if (holder.AdapterPosition >= start)
					holder.AdapterPosition += delta;
			}
		}

		internal void MovePosition(int from, int to)
		{
			foreach (var holder in _holders)
			{
				int p = holder.AdapterPosition;
				if (p == from)
					holder.AdapterPosition = to;
				else if (from < to && p > from && p <= to)
					holder.AdapterPosition = p - 1;
				else if (to < from && p >= to && p < from)
					holder.AdapterPosition = p + 1;
			}
		}

		internal void RemovePositions(int start, int count)
		{
			foreach (var holder in _holders)
			{
				if (holder.AdapterPosition >= start + count)
					holder.AdapterPosition -= count;
				else if (holder.AdapterPosition >= start)
					holder.AdapterPosition = NoPosition;
			}
		}

		sealed class RecyclerObserver : AdapterDataObserver
		{
			readonly RecyclerView _recyclerView;

			public RecyclerObserver(RecyclerView recyclerView)
			{
				_recyclerView = recyclerView;
			}

			public override void OnChanged()
			{
				_recyclerView.RequestListLayout();
			}

			public override void OnItemRangeChanged(int positionStart, int itemCount)
			{
				_recyclerView.RequestListLayout();
			}

			public override void OnItemRangeInserted(int positionStart, int itemCount)
			{
				_recyclerView.OffsetPositions(positionStart, itemCount);
				_recyclerView.RequestListLayout();
			}

			public override void OnItemRangeRemoved(int positionStart, int itemCount)
			{
				_recyclerView.RemovePositions(positionStart, itemCount);
				_recyclerView.RequestListLayout();
			}

			public override void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount)
			{
				_recyclerView.MovePosition(fromPosition, toPosition);
				_recyclerView.RequestListLayout();
			}
		}

		/// <summary>Supplies and binds the items of a RecyclerView.</summary>
		public abstract class Adapter : Java.Lang.Object
		{
			readonly List<AdapterDataObserver> _observers = new List<AdapterDataObserver>();

			public abstract int ItemCount { get; }

			public virtual int GetItemViewType(int position)
			{
				return 0;
			}

			public virtual long GetItemId(int position)
			{
				return NoPosition;
			}

			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

			public abstract void OnBindViewHolder(ViewHolder holder, int position);

			/// <summary>
			/// Registering the same observer twice adds it twice here, and unregistering one that
			/// was never added does nothing. The library's observable throws IllegalStateException
			/// in both cases.
			/// </summary>
			public void RegisterAdapterDataObserver(AdapterDataObserver observer)
			{
				_observers.Add(observer);
			}

			public void UnregisterAdapterDataObserver(AdapterDataObserver observer)
			{
				_observers.Remove(observer);
			}

			void Notify(Action<AdapterDataObserver> call)
			{
				foreach (var observer in _observers.ToArray())
					call(observer);
			}

			public void NotifyDataSetChanged()
			{
				Notify(o => o.OnChanged());
			}

			public void NotifyItemChanged(int position)
			{
				Notify(o => o.OnItemRangeChanged(position, 1));
			}

			public void NotifyItemRangeChanged(int positionStart, int itemCount)
			{
				Notify(o => o.OnItemRangeChanged(positionStart, itemCount));
			}

			public void NotifyItemInserted(int position)
			{
				Notify(o => o.OnItemRangeInserted(position, 1));
			}

			public void NotifyItemRangeInserted(int positionStart, int itemCount)
			{
				Notify(o => o.OnItemRangeInserted(positionStart, itemCount));
			}

			public void NotifyItemRemoved(int position)
			{
				Notify(o => o.OnItemRangeRemoved(position, 1));
			}

			public void NotifyItemRangeRemoved(int positionStart, int itemCount)
			{
				Notify(o => o.OnItemRangeRemoved(positionStart, itemCount));
			}

			public void NotifyItemMoved(int fromPosition, int toPosition)
			{
				Notify(o => o.OnItemRangeMoved(fromPosition, toPosition, 1));
			}
		}

		public abstract class AdapterDataObserver : Java.Lang.Object
		{
			public virtual void OnChanged()
			{
			}

			public virtual void OnItemRangeChanged(int positionStart, int itemCount)
			{
			}

			public virtual void OnItemRangeInserted(int positionStart, int itemCount)
			{
			}

			public virtual void OnItemRangeRemoved(int positionStart, int itemCount)
			{
			}

			public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount)
			{
			}
		}

		/// <summary>One item's view and its place in the list.</summary>
		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(Android.Views.View itemView)
			{
				if (itemView == null)
					throw new Java.Lang.IllegalArgumentException("itemView may not be null");
				ItemView = itemView;
			}

			public Android.Views.View ItemView { get; }

			public int AdapterPosition { get; internal set; } = NoPosition;

			public int LayoutPosition { get; internal set; } = NoPosition;

			public int ItemViewType { get; internal set; }

			internal RecyclerView Owner;
		}

		public abstract class ItemDecoration : Java.Lang.Object
		{
			/// <summary>
			/// This stub never calls OnDraw. The library calls it each time the list is drawn.
			/// </summary>
			public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
			{
			}

			public virtual void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, State state)
			{
				outRect.Set(0, 0, 0, 0);
			}
		}

		/// <summary>Lays items out; here it answers for the items, which are all on screen.</summary>
		public abstract class LayoutManager : Java.Lang.Object
		{
			internal RecyclerView RecyclerView;

			public int ItemCount { get { return RecyclerView?.ItemCount ?? 0; } }

			internal virtual bool IsReversed { get { return false; } }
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

		public abstract class OnScrollListener : Java.Lang.Object
		{
			public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
			{
			}

			public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
			{
			}
		}

		public class State : Java.Lang.Object
		{
			internal State(int itemCount)
			{
				ItemCount = itemCount;
			}

			public int ItemCount { get; }
		}
	}

	public class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public const int Horizontal = 0;
		public const int Vertical = 1;

		public LinearLayoutManager(Context context) : this(context, Vertical, false)
		{
		}

		public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
		{
			// Any orientation value is kept here. The library's LinearLayoutManager throws
			// IllegalArgumentException for any value other than Horizontal or Vertical.
			Orientation = orientation;
			ReverseLayout = reverseLayout;
		}

		public int Orientation { get; set; }

		public bool ReverseLayout { get; set; }

		internal override bool IsReversed { get { return ReverseLayout; } }

		public int FindFirstVisibleItemPosition()
		{
			return ItemCount > 0 ? 0 : RecyclerView.NoPosition;
		}

		public int FindLastVisibleItemPosition()
		{
			return ItemCount - 1;
		}

		/// <summary>Every item is already on screen.</summary>
		public void ScrollToPosition(int position)
		{
		}
	}

	public class GridLayoutManager : LinearLayoutManager
	{
		public GridLayoutManager(Context context, int spanCount) : base(context)
		{
			// A span count below 1 is stored as given in this stub. The library's
			// GridLayoutManager throws IllegalArgumentException for it.
			SpanCount = spanCount;
		}

		public int SpanCount { get; set; }
	}
}

namespace Android.Support.V7.Widget.Helper
{
	/// <summary>Drags and swipes list items; the device moves a dragged item with MoveDraggedTo.</summary>
	public class ItemTouchHelper : RecyclerView.ItemDecoration
	{
		public const int Up = 1;
		public const int Down = 2;
		public const int Left = 4;
		public const int Right = 8;
		public const int Start = 16;
		public const int End = 32;

		readonly Callback _callback;
		RecyclerView _recyclerView;
		RecyclerView.ViewHolder _dragged;

		public ItemTouchHelper(Callback callback)
		{
			_callback = callback;
		}

		public void AttachToRecyclerView(RecyclerView recyclerView)
		{
			// Attaching again, even to the same list, adds this decoration once more and leaves
			// any earlier list as it was. The library returns at once for the same list and
			// detaches from the earlier one.
			_recyclerView = recyclerView;
			if (recyclerView != null)
			{
				recyclerView.AddItemDecoration(this);
				recyclerView.ItemTouchHelper = this;
			}
		}

		/// <summary>The finger holds this item: it follows MoveDraggedTo until released.</summary>
		public void StartDrag(RecyclerView.ViewHolder viewHolder)
		{
			// Only the drag flags are checked here. The library also ignores a holder whose item
			// view is not a child of the attached list.
			if ((_callback.GetMovementFlags(_recyclerView, viewHolder) & 0xFF0000) != 0)
				_dragged = viewHolder;
		}

		/// <summary>The item being dragged, or null.</summary>
		public RecyclerView.ViewHolder DraggedItem { get { return _dragged; } }

		/// <summary>Moves the dragged item past its neighbours to the position, then releases it.</summary>
		public bool MoveDraggedTo(int position)
		{
			var dragged = _dragged;
			_dragged = null;
			if (dragged == null)
				return false;
			while (dragged.AdapterPosition != position && dragged.AdapterPosition != RecyclerView.NoPosition)
			{
				int next = dragged.AdapterPosition + (position > dragged.AdapterPosition ? 1 : -1);
				var target = _recyclerView.FindViewHolderForAdapterPosition(next);
				if (target == null || (_callback.GetMovementFlags(_recyclerView, target) & 0xFF0000) == 0 || !_callback.OnMove(_recyclerView, dragged, target))
					break;
			}
			return dragged.AdapterPosition == position;
		}

		public abstract class Callback : Java.Lang.Object
		{
			public static int MakeMovementFlags(int dragFlags, int swipeFlags)
			{
				return (swipeFlags << 8) | (dragFlags << 16) | ((swipeFlags | dragFlags) << 0);
			}

			public virtual bool IsLongPressDragEnabled { get { return true; } }

			public virtual bool IsItemViewSwipeEnabled { get { return true; } }

			public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);

			public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

			public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
		}
	}
}
