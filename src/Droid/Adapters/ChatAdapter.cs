using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Model;
using Zalvidor.Services;
using Zalvidor.ViewModel;

namespace Zalvidor.Droid.Adapters
{
	/// <summary>
	/// The active chats, one row each, in the order of the chat service's live list.
	/// </summary>
	public class ChatAdapter : RecyclerView.Adapter
	{
		readonly ChatOverViewModel _viewModel;

		public ChatAdapter(ChatOverViewModel viewModel)
		{
			_viewModel = viewModel;
		}

		public override int ItemCount => _viewModel.Chats.Count;

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_chat, parent, false);
			return new ChatViewHolder(view, _viewModel);
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			((ChatViewHolder)holder).Bind(_viewModel.Chats[position]);
		}

		/// <summary>
		/// Rebinds the chat's row for its unread marker. Called on the UI thread.
		/// </summary>
		public void OnUnreadMessageCountChanged(Chat chat, int oldCount, int newCount)
		{
			int position = _viewModel.Chats.IndexOf(chat);
			if (position >= 0)
			{
				NotifyItemChanged(position);
			}
		}

		/// <summary>
		/// Applies one change of the list, with the indices as ListChange describes them. A moved
		/// chat is also rebound, as it moves because its last message changed. Called on the UI
		/// thread.
		/// </summary>
		public void OnActiveChatsChanged(IList<Chat> list, ListChange change, int fromIndex, int toIndex)
		{
			switch (change)
			{
				case ListChange.Insert:
					NotifyItemInserted(toIndex);
					break;
				case ListChange.Remove:
					NotifyItemRemoved(fromIndex);
					break;
				case ListChange.Move:
					NotifyItemMoved(fromIndex, toIndex);
					NotifyItemChanged(toIndex);
					break;
				case ListChange.Update:
					NotifyItemChanged(toIndex);
					break;
			}
		}
	}
}
