/*
 * Shows the current user's profile progress as a row of star images plus a message that matches
 * the score. Child views are bound after inflation, and the stars are collected from the star
 * container. While attached to a window, the view listens for progress changes on the located user
 * controller and redraws by rereading the current user, so Refresh needs inflation to have
 * finished first.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using GalviLor.ServiceLocator;
using Zalvidor.Services;
using DroidViewUtils = Zalvidor.Droid.Utils.ViewUtils;

namespace Zalvidor.Droid.Views
{
	public class ProfileProgressView : FrameLayout
	{
		[InjectView(Resource.Id.textViewTitle)]
		protected TextView _titleTextView;

		[InjectView(Resource.Id.viewStars)]
		protected ViewGroup _starsContainerView;

		[InjectView(Resource.Id.textViewMessage)]
		protected TextView _messageTextView;

		private ImageView[] _starImageViews;

		public ProfileProgressView(Context context) : base(context)
		{
			Initialize();
		}

		public ProfileProgressView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public ProfileProgressView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		void Initialize()
		{
		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();

			Cheeseknife.Inject(this, this);

			_titleTextView.Text = Zalvidor.Resources.Strings.ProfileProgressTitle;

			// Every child of the star container is cast to ImageView, so the layout may hold
			// nothing else there; the number of stars equals the child count.
			_starImageViews = new ImageView[_starsContainerView.ChildCount];
			for (int i = 0; i < _starsContainerView.ChildCount; i++)
			{
				_starImageViews[i] = (ImageView)_starsContainerView.GetChildAt(i);
			}
		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();

			ServiceLocator.Locate<UserController>().ProfileProgressChangedEvent += OnProfileProgressChanged;
			Refresh();
		}

		protected override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();
			ServiceLocator.Locate<UserController>().ProfileProgressChangedEvent -= OnProfileProgressChanged;
		}

		/// <summary>
		/// The score argument is ignored; Refresh reads the score again from the current user.
		/// </summary>
		void OnProfileProgressChanged(int score)
		{
			Refresh();
		}

		public void MakeSmall()
		{
			_titleTextView.Visibility = ViewStates.Gone;

			var layoutParams = (MarginLayoutParams)_starsContainerView.LayoutParameters;
			layoutParams.TopMargin = DroidViewUtils.DpToPxInt(30f);
			_starsContainerView.LayoutParameters = layoutParams;
		}

		public void RemoveMargins()
		{
			var child = GetChildAt(0);
			var layoutParams = (FrameLayout.LayoutParams)child.LayoutParameters;
			layoutParams.LeftMargin = 0;
			layoutParams.RightMargin = 0;
			layoutParams.TopMargin = 0;
			layoutParams.BottomMargin = 0;
			child.LayoutParameters = layoutParams;
		}

		public void Refresh()
		{
			// With no current user the score stays 0, which shows every star empty along with the
			// two-star message.
			int profileProgress = 0;
			var user = ServiceLocator.Locate<UserController>().CurrentUser;

			if (user != null)
			{
				profileProgress = user.ProfileProgressScore;
			}

			for (int i = 0; i < _starImageViews.Length; i++)
			{
				// Stars whose index is below the score are filled: with score 3 and five star
				// views, indices 0 to 2 get star_progress_2, and 3 and 4 get star_progress_1.
				_starImageViews[i].SetImageResource(i < profileProgress ? Resource.Drawable.star_progress_2 : Resource.Drawable.star_progress_1);
			}

			string message = null;

			// Any score of 2 or below, including 0, shares the first message, and any score of 5
			// or more shares the last.
			if (profileProgress <= 2)
			{
				message = Zalvidor.Resources.Strings.ProfileProgress2Stars;
			}
			else if (profileProgress == 3)
			{
				message = Zalvidor.Resources.Strings.ProfileProgress3Stars;
			}
			else if (profileProgress == 4)
			{
				message = Zalvidor.Resources.Strings.ProfileProgress4Stars;
			}
			else if (profileProgress >= 5)
			{
				message = Zalvidor.Resources.Strings.ProfileProgress5Stars;
			}

			_messageTextView.Text = message;
		}
	}
}
