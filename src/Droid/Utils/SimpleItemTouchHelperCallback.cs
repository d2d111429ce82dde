/*
 * Adapts ItemTouchHelper callbacks to an adapter by deciding for each row whether drag or swipe is
 * allowed, and passes finished moves and swipes to the adapter as a pair of positions or a single
 * position. Long-press drag and item swipe stay off unless the constructor enables them. By
 * default rows can only be dragged up or down and cannot be swiped.
 */
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Interfaces;

namespace Zalvidor.Droid.Utils
{
	public class SimpleItemTouchHelperCallback : ItemTouchHelper.Callback
    {

        private readonly ItemTouchHelperAdapter _adapter;
        private readonly int _dragFlags;
        private readonly int _swipeFlags;

		private readonly bool _isLongPressDragEnabled;
		private readonly bool _isItemViewSwipeEnabled;

		public override bool IsLongPressDragEnabled { get => _isLongPressDragEnabled; }
		public override bool IsItemViewSwipeEnabled { get => _isItemViewSwipeEnabled; }

		public SimpleItemTouchHelperCallback(ItemTouchHelperAdapter adapter,
                                             bool isLongPressDragEnabled = false,
                                             bool isItemViewSwipeEnabled = false,
                                             int dragFlags = ItemTouchHelper.Up | ItemTouchHelper.Down,
                                             int swipeFlags = 0)
        {
            _adapter = adapter;
            _isLongPressDragEnabled = isLongPressDragEnabled;
            _isItemViewSwipeEnabled = isItemViewSwipeEnabled;
            _dragFlags = dragFlags;
            _swipeFlags = swipeFlags;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Holder rows of DecorRecyclerViewAdapter get no drag or swipe directions, so they
            // stay fixed while other rows move around them.
            if (viewHolder is DecorRecyclerViewAdapter.Holder)
            {
                return MakeMovementFlags(0, 0);
            }

            return MakeMovementFlags(_dragFlags, _swipeFlags);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            _adapter.OnItemMove(viewHolder.AdapterPosition, target.AdapterPosition);
            // Returning true tells ItemTouchHelper that the move was accepted, so the drag goes on
            // while the adapter reorders its items.
            return true;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            _adapter.OnItemDismiss(viewHolder.AdapterPosition);
        }
    }
}
