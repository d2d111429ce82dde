using System;
using Android.Support.V7.Widget;
using Android.Views;
using GalviLor.ServiceLocator;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.ViewModel;

namespace Zalvidor.Droid.Adapters
{
	/// <summary>
	/// The messages of one chat: the user's own on one side, the other's on the other, and super
	/// likes as their own card. Tapping a picture raises the event of whose profile it is.
	/// </summary>
	public class ChatMessageAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// Where a message sits in the whole list; Single is the only message.
		/// </summary>
		public enum ChatMessageItemPositionType
		{
			First,
			Middle,
			Last,
			Single,
			Undefined
		}

		const int SentViewType = 0;
		const int ReceivedViewType = 1;
		const int SuperLikeViewType = 2;

		/// <summary>
		/// The message type of a super like.
		/// </summary>
		const string SuperLikeMessageType = "super_like";

		readonly ChatViewModel _viewModel;

		public event Action ViewMyProfileButtonClickedEvent;
		public event Action ViewOtherProfileButtonClickedEvent;

		public ChatMessageAdapter(ChatViewModel viewModel)
		{
			_viewModel = viewModel;
		}

		public override int ItemCount => _viewModel.Messages.Count;

		public override int GetItemViewType(int position)
		{
			var message = _viewModel.Messages[position];
			if (message.Type == SuperLikeMessageType)
			{
				return SuperLikeViewType;
			}
			return message.FromUserUUID == message.MyUserUUID ? SentViewType : ReceivedViewType;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var inflater = LayoutInflater.From(parent.Context);
			switch (viewType)
			{
				case SuperLikeViewType:
					return new ChatSuperLikeViewHolder(inflater.Inflate(Resource.Layout.list_item_chat_super_like, parent, false), _viewModel);
				case SentViewType:
					return new ChatMessageViewHolder(inflater.Inflate(Resource.Layout.list_item_chat_message_sent, parent, false), _viewModel);
				default:
					return new ChatMessageViewHolder(inflater.Inflate(Resource.Layout.list_item_chat_message_received, parent, false), _viewModel);
			}
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var message = _viewModel.Messages[position];
			bool mine = message.FromUserUUID == message.MyUserUUID;

			// The picture beside a message is its sender's.
			var profile = mine ? ServiceLocator.Locate<UserController>().CurrentProfile : _viewModel.Chat.OtherProfile;
			var pictureUrl = profile?.ToWebProfile().MainPictureThumbnailUrl;
			Action onPictureClicked = mine ? (Action)(() => ViewMyProfileButtonClickedEvent?.Invoke()) : () => ViewOtherProfileButtonClickedEvent?.Invoke();

			if (holder is ChatSuperLikeViewHolder superLikeHolder)
			{
				superLikeHolder.Bind(message, pictureUrl, GetPositionType(position), onPictureClicked);
			}
			else
			{
				((ChatMessageViewHolder)holder).Bind(message, pictureUrl, GetPositionType(position), onPictureClicked);
			}
		}

		ChatMessageItemPositionType GetPositionType(int position)
		{
			if (ItemCount == 1)
			{
				return ChatMessageItemPositionType.Single;
			}
			if (position == 0)
			{
				return ChatMessageItemPositionType.First;
			}
			return position == ItemCount - 1 ? ChatMessageItemPositionType.Last : ChatMessageItemPositionType.Middle;
		}
	}
}
