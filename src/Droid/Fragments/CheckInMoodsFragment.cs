/*
 * Shows a frameless dialog that lists every mood from Mood.AllMoods in a vertical RecyclerView.
 * The adapter inflates a large mood row for each item, and each view holder binds that row's text,
 * color and icon. Tapping a row passes its mood to the parent CheckInMessageFragment, then
 * dismisses the dialog. Because of this, the dialog has to be shown through a
 * CheckInMessageFragment's child fragment manager, as OnMoreMoodsClicked does.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Com.Lilarcor.Cheeseknife;

using GalviLor.Droid.Fonts;

using Zalvidor.Model;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Resources;

namespace Zalvidor.Droid.Fragments
{
	/// <summary>
	/// Fragment dialog to pick a mood
	/// </summary>
	public class CheckInMoodsFragment : BaseDialogFragment
	{
		#region Fields

		// RecyclerView
		[InjectView(Resource.Id.recyclerView)]
		RecyclerView _recyclerView;

		// Fields
		private MoodsAdapter _moodsAdapter;

		#endregion

		#region Properties

		public override int LayoutRes => Resource.Layout.fragment_checkin_moods_dialog;

		public override string Title => Strings.CheckInMoodsTitle;

		#endregion

		#region BaseDialogFragment

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// NoFrame drops the default dialog frame and title, so the AppTheme_Mood style
			// controls how the dialog looks.
			SetStyle((int)DialogFragmentStyle.NoFrame, Resource.Style.AppTheme_Mood);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var rootView = base.OnCreateView(inflater, container, savedInstanceState);

			ConfigureElements();

			return rootView;
		}
		#endregion

		#region Logic

		private void ConfigureElements()
		{
			// Setting up only when no layout manager exists yet keeps the divider decoration from
			// being added twice if this runs again on the same RecyclerView.
			if (_recyclerView.GetLayoutManager() == null)
			{
				_recyclerView.SetLayoutManager(new LinearLayoutManager(_parentActivity));
				var decorator = new RecyclerViewDivider(Resource.Dimension.divider_height, Resource.Color.LineDarkColor);
				decorator.SkipFirst = decorator.SkipLast = 1;
				decorator.DrawableResource = Resource.Drawable.ListSeparator;
				_recyclerView.AddItemDecoration(decorator);
			}

			InitMoodsAdapter();
		}

		void InitMoodsAdapter()
		{
			// The adapter is created once per fragment instance and reused when the view is
			// rebuilt. It is attached only if the RecyclerView has none yet.
			if (_recyclerView.GetAdapter() == null)
			{
				if (_moodsAdapter == null)
				{
					// The `as` cast yields null when the host activity is not a CheckInActivity.
					// The view holders use that value as the context for loading icons.
					_moodsAdapter = new MoodsAdapter(Mood.AllMoods, _parentActivity as CheckInActivity, this);
				}
				_recyclerView.SetAdapter(_moodsAdapter);
			}
		}
		#endregion

		#region Helper classes

		private class MoodsAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
		{
			readonly CheckInActivity _checkInActivity;
			readonly List<Mood> _moods;
			CheckInMoodsFragment _hostFragment;

			public override int ItemCount
			{
				get { return _moods.Count; }
			}

			public MoodsAdapter(List<Mood> moods, CheckInActivity checkInActivity, CheckInMoodsFragment hostFragment)
			{
				_moods = moods;
				_checkInActivity = checkInActivity;
				_hostFragment = hostFragment;
			}

			public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
			{
				var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listitem_mood_big, parent, false);

				return new MoodViewHolder(v, _checkInActivity, _hostFragment);
			}

			public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
			{
				((MoodViewHolder)holder).BindMood(_moods[position]);
			}
		}

		private class MoodViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
		{
			readonly CheckInActivity _checkInActivity;
			/// <summary>
			/// Holds the mood last bound to this holder. Recycled holders are rebound, so a click
			/// always reports the mood currently shown in that row.
			/// </summary>
			Mood _mood;
			CheckInMoodsFragment _hostFragment;
			LinearLayout _rootView;

			[InjectView(Resource.Id.moodIcon)]
			ImageView _iconView;

			[InjectView(Resource.Id.moodText)]
			FontTextView _textView;

			public MoodViewHolder(View v, CheckInActivity checkInActivity, CheckInMoodsFragment hostFragment) : base(v)
			{
				_rootView = (LinearLayout)v;
				_checkInActivity = checkInActivity;
				_hostFragment = hostFragment;

				// Binds the injected views and the OnClickItem handler to this row's layout.
				Cheeseknife.Inject(this, _rootView);
			}

			public void BindMood(Mood mood)
			{
				_mood = mood;

				_textView.Text = _mood.Text;
				_textView.SetTextColor(_mood.Color);
				_iconView.SetImageDrawable(_mood.GetIcon(_checkInActivity, Mood.IconSize.Large));
			}

			/// <summary>
			/// The cast throws if the parent fragment is not a CheckInMessageFragment, so the
			/// selection would not be delivered.
			/// </summary>
			[InjectOnClick(Resource.Id.moodRoot)]
			void OnClickItem(object sender, EventArgs e)
			{
				((CheckInMessageFragment)_hostFragment.ParentFragment).OnMoodSelectedInMoodsFragment(_mood);
				// Dismissed only after the parent has been told about the mood, so the parent
				// updates its selected-mood view first.
				_hostFragment.Dismiss();
			}
		}

		#endregion
	}
}
