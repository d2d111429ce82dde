/*
 * Relays change notifications from one RecyclerView adapter to another. Every position is shifted
 * by Offset, so an adapter that wraps another with extra leading rows reports correct positions.
 */
using Android.Support.V7.Widget;

namespace Zalvidor.Droid.GalviLor.AdapterViews
{
	public class CascadingRecyclerDatasetObserver : RecyclerView.AdapterDataObserver
	{
		private RecyclerView.Adapter _adapter;

		public CascadingRecyclerDatasetObserver(RecyclerView.Adapter adapter)
		{
			_adapter = adapter;
		}

		/// <summary>
		/// Zero here; subclasses override it, and it is read on each notification.
		/// </summary>
		protected virtual int Offset => 0;

		public override void OnChanged()
		{
			_adapter.NotifyDataSetChanged();
		}

		public override void OnItemRangeChanged(int positionStart, int itemCount)
		{
			_adapter.NotifyItemRangeChanged(positionStart + Offset, itemCount);
		}

		public override void OnItemRangeInserted(int positionStart, int itemCount)
		{
			_adapter.NotifyItemRangeInserted(positionStart + Offset, itemCount);
		}

		public override void OnItemRangeRemoved(int positionStart, int itemCount)
		{
			_adapter.NotifyItemRangeRemoved(positionStart + Offset, itemCount);
		}

		public override void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount)
		{
			// A single-item move is shifted and relayed. A move of more than one item becomes a
			// full refresh, and a count of zero does nothing.
			if (itemCount == 1)
			{
				_adapter.NotifyItemMoved(fromPosition + Offset, toPosition + Offset);
			}
			else if (itemCount > 1)
			{
				_adapter.NotifyDataSetChanged();
			}
		}
	}
}
