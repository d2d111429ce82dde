/*
 * Binds one chat bubble: the sender's picture loaded through Picasso, the message text, its
 * relative time, and vertical padding chosen by where the message sits in its group. A tap on the
 * picture button is passed to a delegate that is supplied on the first bind that provides one.
 */
using System;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Utils;
using Zalvidor.Model;
using Zalvidor.ViewModel;
using Resource = Zalvidor.Droid.Resource;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class ChatMessageViewHolder : BaseViewHolder
    {
        /// <summary>
        /// Holds the delegate run when the profile-picture button is tapped. It is set at most
        /// once, by Bind.
        /// </summary>
        public Action ProfileImageButtonClickedEvent;

        [InjectView(Resource.Id.chat_message_cell_container)]
        public LinearLayout ItemRoot
        {
            get;
            set;
        }

        [InjectView(Resource.Id.chat_message_cell_profile_image)]
        public ImageView ProfileImage
        {
            get;
            set;
        }

        [InjectView(Resource.Id.chat_message_cell_profile_image_button)]
        public Button ProfileImageButton
        {
            get;
            set;
        }

        [InjectView(Resource.Id.chat_message_cell_message)]
        public TextView MessageView
        {
            get;
            set;
        }

        [InjectView(Resource.Id.chat_message_cell_time)]
        public TextView MessageTimeView
        {
            get;
            set;
        }

        public Message Message
        {
            get;
            set;
        }

        ChatViewModel ViewModel
        {
            get;
            set;
        }

        public ChatMessageViewHolder(View view, ChatViewModel chatViewModel) : base(view)
        {
            this.ViewModel = chatViewModel;
        }

        public void Bind(Message message, string profilePictureUrl, ChatMessageAdapter.ChatMessageItemPositionType position, Action onProfileImageButtonClickedDelegate)
        {
            // The Click handler is attached only while no delegate is stored, so a recycled holder
            // never stacks handlers. Later binds keep the first delegate even if they pass a
            // different one.
            if (ProfileImageButtonClickedEvent == null && onProfileImageButtonClickedDelegate != null)
            {
                ProfileImageButtonClickedEvent = onProfileImageButtonClickedDelegate;
                ProfileImageButton.Click += ProfileImageButton_Click;
            }

            Message = message;
            BindProfileImage(profilePictureUrl);
            this.MessageView.Text = Message.Content;
            this.MessageTimeView.Text = Message.DescriptionForTimeAgo;

            int padding = this.ItemRoot.Context.Resources.GetDimensionPixelSize(Resource.Dimension.chat_message_cell_container_top_bottom_spacing);
            // Top padding is set to the dimension only for First or Single and is left unchanged
            // otherwise. Bottom padding is doubled only for Last. With a dimension of 8px, a Last
            // message gets 16px below it, and a Middle or Single one gets 8px.
            this.ItemRoot.SetPadding(this.ItemRoot.PaddingLeft, position == ChatMessageAdapter.ChatMessageItemPositionType.First || position == ChatMessageAdapter.ChatMessageItemPositionType.Single ? padding : this.ItemRoot.PaddingTop, this.ItemRoot.PaddingRight, position == ChatMessageAdapter.ChatMessageItemPositionType.Last ? padding * 2 : padding);
        }

        void BindProfileImage(string profilePictureUrl)
        {
            var picassoInstance = Square.Picasso.Picasso.With(ProfileImage.Context);

            // Cancels any load still pending for this recycled ImageView so an earlier message's
            // picture cannot land in it after rebinding.
            picassoInstance.CancelRequest(ProfileImage);

            picassoInstance
            .Load(profilePictureUrl)
            .Placeholder(Resource.Drawable.profile_edit_inactive)
            .Error(Resource.Drawable.profile_edit_inactive)
            .Into(ProfileImage);
        }

        /// <summary>
        /// Runs the stored delegate only when one has been set.
        /// </summary>
        void ProfileImageButton_Click(object sender, EventArgs e)
        {
            if (ProfileImageButtonClickedEvent != null)
            {
                ProfileImageButtonClickedEvent();
            }
        }
    }
}
