using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Droid.Fragments;
using Zalvidor.Droid.Interfaces;
using Zalvidor.ViewModel;

namespace Zalvidor.Droid.Adapters
{
	/// <summary>
	/// The profile pictures being edited, in order; rows are moved by dragging their handle.
	/// </summary>
	public class ProfilePictureAdapter : RecyclerView.Adapter, ItemTouchHelperAdapter
	{
		/// <summary>
		/// EditPicturesFragment shows one header row above the pictures, and drag positions count
		/// it.
		/// </summary>
		const int HeaderRowCount = 1;

		readonly UserProfileEditPicturesViewModel _viewModel;
		readonly EditPicturesFragment _fragment;

		public ProfilePictureAdapter(UserProfileEditPicturesViewModel viewModel, EditPicturesFragment fragment)
		{
			_viewModel = viewModel;
			_fragment = fragment;

			// Every row is rebound after an insert or removal, because whether a row can be
			// deleted depends on how many pictures there are.
			_viewModel.AddedItems += (source, positions) =>
			{
				foreach (var position in positions.OrderBy(p => p))
				{
					NotifyItemInserted(position);
				}
				NotifyItemRangeChanged(0, ItemCount);
			};
			_viewModel.RemovedItems += (source, positions) =>
			{
				foreach (var position in positions.OrderByDescending(p => p))
				{
					NotifyItemRemoved(position);
				}
				NotifyItemRangeChanged(0, ItemCount);
			};
			_viewModel.UpdatedItems += (source, positions) =>
			{
				foreach (var position in positions)
				{
					NotifyItemChanged(position);
				}
			};
			_viewModel.MovedItem += (source, fromPosition, toPosition) => NotifyItemMoved(fromPosition, toPosition);
		}

		public override int ItemCount => _viewModel.Pictures.Count;

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_profile_picture, parent, false);
			return new ProfilePictureHolder(view, _viewModel, _fragment);
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			((ProfilePictureHolder)holder).Bind(_viewModel.Pictures[position]);
		}

		/// <summary>
		/// Moves the picture as the drag passes another row. A drop on the header or footer is
		/// refused.
		/// </summary>
		public bool OnItemMove(int fromPosition, int toPosition)
		{
			fromPosition -= HeaderRowCount;
			toPosition -= HeaderRowCount;
			if (fromPosition < 0 || toPosition < 0 || fromPosition >= ItemCount || toPosition >= ItemCount)
			{
				return false;
			}

			// The view model stays silent, as the list is told here.
			_viewModel.MovePicture(fromPosition, toPosition, false);
			NotifyItemMoved(fromPosition, toPosition);
			return true;
		}

		public void OnItemDismiss(int position)
		{
			_viewModel.DeletePicture(_viewModel.Pictures[position - HeaderRowCount]);
		}
	}
}
