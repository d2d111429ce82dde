/*
 * Binds a super-like row in a chat list. It loads the profile picture, builds a styled
 * speech-bubble text from the view model's title and subtitle, and sets the description and button
 * label. It also stores the button callback and adjusts padding by the row's position. A click on
 * the action button runs whichever callback the latest Bind stored.
 */
using System;

using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;

using Com.Lilarcor.Cheeseknife;

using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.ViewModel;

using Square.Picasso;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
	public class ChatSuperLikeViewHolder : BaseViewHolder
	{
		public ChatSuperLikeViewHolder( View view, ChatViewModel chatViewModel ) : base( view )
		{
			ViewModel = chatViewModel;
		}

		[InjectView(Resource.Id.message_item_root)]
		public LinearLayout ItemRoot { get; set; }


		[InjectView(Resource.Id.thumbnail)]
		public ImageView ProfileImage { get; set; }

		[InjectView(Resource.Id.superlike_warning_textview)]
		public TextView SpeechBubbleTextView { get; set; }

		[InjectView(Resource.Id.message)]
		public TextView MessageTextView { get; set; }

		[InjectView(Resource.Id.message_action_button)]
		public TextView ViewProfileButton { get; set; }

		public Action ViewProfileButtonClickedEvent;
		public Message Message { get; set; }

		private ChatViewModel ViewModel { get; set; }


		public void Bind( Message message, string profilePictureUrl, ChatMessageAdapter.ChatMessageItemPositionType position, Action onViewProfileButtonClickedDelegate )
		{
			Message = message;
			BindProfileImage( profilePictureUrl );

			var titleText = ViewModel.SuperLikeMessageTitle;
			var subtitleText = ViewModel.SuperLikeMessageSubtitle;

			// A null title or subtitle counts as length 0, so the span offsets below can still be
			// computed.
			var titleLength = titleText?.Length ?? 0;
			var subtitleLength = subtitleText?.Length ?? 0;

			// Example: title "A" (length 1) and subtitle "Bc" (length 2) give "A\n\nBc" of length
			// 5. The title spans cover 0 to 1 and the subtitle spans cover 3 to 5, which skips the
			// two newlines.
			var bubbleText = subtitleLength == 0 ? titleText : titleText + "\n\n" + subtitleText;

			var regularTypeface   = ItemRoot.Context.Resources.GetString( Resource.String.TypefaceRegular );
			var superLikeText = new SpannableString( bubbleText );
			// The title range is enlarged 1.1 times and made bold. The subtitle range is measured
			// back from the end and set to normal style in the typeface named by the
			// TypefaceRegular resource.
			superLikeText.SetSpan( new RelativeSizeSpan( 1.1f ), 0, titleLength, SpanTypes.ExclusiveExclusive );
			superLikeText.SetSpan( new StyleSpan( TypefaceStyle.Bold ), 0, titleLength, SpanTypes.ExclusiveExclusive );
			superLikeText.SetSpan( new StyleSpan( TypefaceStyle.Normal ), bubbleText.Length - subtitleLength, bubbleText.Length, SpanTypes.ExclusiveExclusive );
			superLikeText.SetSpan( new TypefaceSpan( regularTypeface ), bubbleText.Length - subtitleLength, bubbleText.Length, SpanTypes.ExclusiveExclusive );
			SpeechBubbleTextView.TextFormatted = superLikeText;



			MessageTextView.Text  = ViewModel.SuperLikeDescription;
			ViewProfileButton.Text = Strings.ChatActionTitleShowProfile;

			// The callback is replaced on each bind, so a recycled holder reports clicks for its
			// current row.
			ViewProfileButtonClickedEvent = onViewProfileButtonClickedDelegate;
			var padding = ItemRoot.Context.Resources.GetDimensionPixelSize( Resource.Dimension.padding_medium );
			// Top padding becomes padding_medium only for First or Undefined rows; other rows keep
			// their current top. Bottom padding is doubled for Last and padding_medium otherwise,
			// so with 16px a Last row gets 32px at the bottom.
			ItemRoot.SetPadding( ItemRoot.PaddingLeft, ( position == ChatMessageAdapter.ChatMessageItemPositionType.First || position == ChatMessageAdapter.ChatMessageItemPositionType.Undefined ) ? padding : ItemRoot.PaddingTop, ItemRoot.PaddingRight, position == ChatMessageAdapter.ChatMessageItemPositionType.Last ? padding * 2 : padding );

		}

		private void BindProfileImage( string profilePictureUrl )
		{
			var picasso = Picasso.With( ProfileImage.Context );
			// Cancelling first stops an older request for a recycled row from landing in this
			// image view after the new one.
			picasso.CancelRequest( ProfileImage );

			picasso.Load( profilePictureUrl ).Placeholder( Resource.Drawable.img_checkin_placeholder ).Error( Resource.Drawable.img_checkin_placeholder ).Into( ProfileImage );
		}

		[InjectOnClick( Resource.Id.message_action_button )]
		private void OnViewProfileButtonClicked( Object sender, EventArgs e )
		{
			// Clicking before any Bind has set a callback does nothing.
			ViewProfileButtonClickedEvent?.Invoke();
		}
	}
}
