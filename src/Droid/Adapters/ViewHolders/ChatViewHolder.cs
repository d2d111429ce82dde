/*
 * Binds one row of the chat overview list: the other person's thumbnail and first name, an unread
 * badge, and a preview of the last message whose text, style and colour depend on the message
 * state. Tapping the row passes the bound Chat to the view model's ChatClickAction.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Utils;
using Zalvidor.Model;
using Zalvidor.Util;
using Zalvidor.ViewModel;
using Resource = Zalvidor.Droid.Resource;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class ChatViewHolder : BaseViewHolder
    {
        [InjectView(Resource.Id.chat_overview_profile_name_text_view)]
        public TextView ProfileName {
            get;
            set;
        }

        [InjectView(Resource.Id.chat_overview_profile_image_view)]
        public ImageView ProfileImage {
            get;
            set;
        }

        [InjectView(Resource.Id.chat_overview_unread_indicator)]
        public ImageView UnreadBadge {
            get;
            set;
        }

        [InjectView(Resource.Id.chat_overview_last_message_text_view)]
        public TextView LastMessage {
            get;
            set;
        }

        public Chat Chat { 
            get; 
            set; 
        }

        ChatOverViewModel ViewModel {
            get;
            set;
        }

        public ChatViewHolder(View view, ChatOverViewModel chatOverViewModel) : base(view)
        {
            this.ViewModel = chatOverViewModel;
        }

        public void Bind (Chat chat)
        {
            Chat = chat;

            this.BindProfileImage();

            // Gone rather than Invisible, so a read chat takes up no space for the badge.
            this.UnreadBadge.Visibility = (Chat.HasUnreadMessages) ? ViewStates.Visible : ViewStates.Gone;
            // The null-conditional leaves the name text null when there is no other profile.
            this.ProfileName.Text = Chat.OtherProfile?.FirstName;

            String lastMessageText = null;
            TypefaceStyle style = TypefaceStyle.Normal;
            // The same unread flag picks the preview colour: blue for unread chats and medium_blue
            // otherwise.
            Color color = new Color(Android.Support.V4.Content.ContextCompat.GetColor(this.LastMessage.Context, Chat.HasUnreadMessages ? Resource.Color.blue : Resource.Color.medium_blue));

            // No last message shows the italic match text. A "direct" message shows its own
            // content in normal style. A "super_like" message shows the italic superlike text. Any
            // other type leaves the text null and the style Normal.
            if (Chat.LastMessage == null)
            {
                lastMessageText = Zalvidor.Resources.Strings.ChatMessagePreviewMatch;
                style = TypefaceStyle.Italic;
            }
            else if (chat.LastMessage.Type == "direct")
            {
                lastMessageText = Chat.LastMessage.Content;
                style = TypefaceStyle.Normal;
            }
            else if (chat.LastMessage.Type == "super_like")
            {
                lastMessageText = Zalvidor.Resources.Strings.ChatMessagePreviewSuperlike;
                style = TypefaceStyle.Italic;
            }

            this.LastMessage.Text = lastMessageText;
            this.LastMessage.Typeface = Typeface.DefaultFromStyle(style);
            this.LastMessage.SetTextColor(color);
        }

        bool BindProfileImage()
        {
            string imageUrl = null;

            // Without another profile the URL stays null, and Picasso then shows the placeholder
            // instead of making a request.
            if (Chat.OtherProfile != null)
            {
                imageUrl = ProfileUtils.ToWebProfile(Chat.OtherProfile, null).MainPictureThumbnailUrl;
            }

            var picassoInstance = Square.Picasso.Picasso.With(this.ProfileImage.Context);

            // Cancels a pending load for this recycled view before starting the new one, so a
            // previous row's image cannot overwrite this one.
            picassoInstance.CancelRequest(this.ProfileImage);

            picassoInstance
            .Load(imageUrl)
            .Placeholder(Resource.Drawable.profile_edit_inactive)
            .Error(Resource.Drawable.profile_edit_inactive)
            .Into(this.ProfileImage);

            // Reports whether a real URL was requested, as opposed to only the placeholder.
            return imageUrl != null;
        }

        [InjectOnClick(Resource.Id.chat_overview_item_root)]
        protected void OnChatClicked(Object sender, EventArgs e)
        {
            // The action is optional, and a tap does nothing when the view model has none set.
            if (this.ViewModel.ChatClickAction != null)
            {
                this.ViewModel.ChatClickAction(Chat);
            }
        }
    }
}
