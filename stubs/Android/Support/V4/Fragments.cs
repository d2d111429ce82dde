// Stand-in for the fragments of the Android Support library v4 (Xamarin.Android.Support.Fragment):
// Fragment with its lifecycle, FragmentActivity, FragmentManager with transactions and back stack, child
// managers and DialogFragment. Transactions run on the main looper, as with commit().
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
	using View = Android.Views.View;

	/// <summary>A part of a screen with its own lifecycle, hosted by a FragmentActivity or a parent fragment.</summary>
	public class Fragment : Java.Lang.Object
	{
		internal enum FragmentState
		{
			Initializing = 0,
			Created = 1,
			ActivityCreated = 2,
			Started = 3,
			Resumed = 4,
		}

		FragmentManager _childFragmentManager;
		bool _userVisibleHint = true;

		internal FragmentState State;
		internal bool Added;
		internal bool Detached;
		internal bool InBackStack;
		internal int ContainerId;

		public Fragment()
		{
		}

		public FragmentActivity Activity { get; internal set; }

		public Context Context { get { return Activity; } }

		public Resources Resources
		{
			get
			{
				if (Activity == null)
					throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to a context.");
				return Activity.Resources;
			}
		}

		/// <summary>The manager this fragment is added to.</summary>
		public FragmentManager FragmentManager { get; internal set; }

		public FragmentManager ChildFragmentManager
		{
			get
			{
				if (_childFragmentManager == null)
				{
					_childFragmentManager = new FragmentManager(null, this);
					_childFragmentManager.MoveToState(State);
				}
				return _childFragmentManager;
			}
		}

		internal FragmentManager ChildManagerIfAny { get { return _childFragmentManager; } }

		public Fragment ParentFragment { get; internal set; }

		public Bundle Arguments { get; set; }

		public string Tag { get; internal set; }

		public int Id { get { return ContainerId; } }

		public View View { get; private set; }

		public bool HasOptionsMenu { get; set; }

		public bool MenuVisible { get; private set; } = true;

		public bool IsAdded { get { return Activity != null && Added; } }

		public bool IsDetached { get { return Detached; } }

		public bool IsResumed { get { return State == FragmentState.Resumed; } }

		public bool IsVisible { get { return IsAdded && View != null && View.IsAttachedToWindow && View.Visibility == ViewStates.Visible; } }

		public virtual bool UserVisibleHint
		{
			get { return _userVisibleHint; }
			// Setting the hint only stores it here; the support library also uses a false hint to
			// defer the fragment's start.
			set { _userVisibleHint = value; }
		}

		public void SetHasOptionsMenu(bool hasMenu)
		{
			// The menu is invalidated whenever an activity is set; the support library does so
			// only when the fragment is added and not hidden.
			HasOptionsMenu = hasMenu;
			Activity?.InvalidateOptionsMenu();
		}

		public void SetMenuVisibility(bool menuVisible)
		{
			if (MenuVisible == menuVisible)
				return;
			MenuVisible = menuVisible;
			if (HasOptionsMenu)
				Activity?.InvalidateOptionsMenu();
		}

		public void StartActivity(Intent intent)
		{
			Activity.StartActivity(intent);
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			// The request goes straight to the activity with the given code, so the result reaches
			// the activity and not this fragment; the support library routes it back to the
			// fragment and accepts only request codes that fit in 16 bits.
			Activity.StartActivityForResult(intent, requestCode);
		}

		public virtual void OnAttach(Context context)
		{
		}

		public virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return null;
		}

		public virtual void OnViewCreated(View view, Bundle savedInstanceState)
		{
		}

		public virtual void OnActivityCreated(Bundle savedInstanceState)
		{
		}

		public virtual void OnStart()
		{
		}

		public virtual void OnResume()
		{
		}

		public virtual void OnSaveInstanceState(Bundle outState)
		{
		}

		public virtual void OnPause()
		{
		}

		public virtual void OnStop()
		{
		}

		public virtual void OnDestroyView()
		{
		}

		public virtual void OnDestroy()
		{
		}

		public virtual void OnDetach()
		{
		}

		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
		}

		public virtual void OnPrepareOptionsMenu(IMenu menu)
		{
		}

		public virtual bool OnOptionsItemSelected(IMenuItem item)
		{
			return false;
		}

		/// <summary>Where the fragment's view goes: the view with ContainerId in the host, or none.</summary>
		internal virtual ViewGroup FindContainer()
		{
			if (ContainerId == 0)
				return null;
			var container = ParentFragment != null ? ParentFragment.View?.FindViewById(ContainerId) : Activity.FindViewById(ContainerId);
			if (container == null)
				throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + ContainerId.ToString("x") + " for fragment " + GetType().Name);
			return (ViewGroup)container;
		}

		/// <summary>Moves the fragment one step at a time to the target state, calling the lifecycle methods.</summary>
		internal void MoveTo(FragmentState target)
		{
			while (State < target)
			{
				switch (State)
				{
					case FragmentState.Initializing:
						OnAttach(Activity);
						// A null bundle is always passed here and below, and SaveState's bundles
						// are dropped, so state written in OnSaveInstanceState never comes back,
						// unlike the support library, which hands it to the recreated fragment.
						OnCreate(null);
						State = FragmentState.Created;
						ChildManagerIfAny?.MoveToState(State);
						break;
					case FragmentState.Created:
						if (!Detached)
						{
							var container = FindContainer();
							View = OnCreateView(LayoutInflater.From(Activity), container, null);
							if (View != null)
							{
								AttachView(container);
								OnViewCreated(View, null);
							}
							OnActivityCreated(null);
						}
						State = FragmentState.ActivityCreated;
						ChildManagerIfAny?.MoveToState(State);
						break;
					case FragmentState.ActivityCreated:
						OnStart();
						State = FragmentState.Started;
						ChildManagerIfAny?.MoveToState(State);
						break;
					case FragmentState.Started:
						OnResume();
						State = FragmentState.Resumed;
						ChildManagerIfAny?.MoveToState(State);
						break;
				}
			}
			while (State > target)
			{
				switch (State)
				{
					case FragmentState.Resumed:
						ChildManagerIfAny?.MoveToState(FragmentState.Started);
						OnPause();
						State = FragmentState.Started;
						break;
					case FragmentState.Started:
						ChildManagerIfAny?.MoveToState(FragmentState.ActivityCreated);
						OnStop();
						State = FragmentState.ActivityCreated;
						break;
					case FragmentState.ActivityCreated:
						ChildManagerIfAny?.MoveToState(FragmentState.Created);
						if (View != null)
						{
							OnDestroyView();
							DetachView();
							View = null;
						}
						State = FragmentState.Created;
						break;
					case FragmentState.Created:
						ChildManagerIfAny?.MoveToState(FragmentState.Initializing);
						OnDestroy();
						OnDetach();
						State = FragmentState.Initializing;
						_childFragmentManager = null;
						if (!Added && !InBackStack)
							Activity = null;
						break;
				}
			}
		}

		internal virtual void AttachView(ViewGroup container)
		{
			container?.AddView(View);
		}

		internal virtual void DetachView()
		{
			(View.Parent as ViewGroup)?.RemoveView(View);
		}

		internal void SaveState(Bundle outState)
		{
			OnSaveInstanceState(outState);
			ChildManagerIfAny?.SaveState();
		}

		public override string ToString()
		{
			return GetType().Name + (Tag != null ? " " + Tag : "");
		}
	}

	/// <summary>An activity that hosts support fragments.</summary>
	public class FragmentActivity : Android.App.Activity
	{
		FragmentManager _fragmentManager;

		public FragmentManager SupportFragmentManager
		{
			get { return _fragmentManager ?? (_fragmentManager = new FragmentManager(this, null)); }
		}

		internal override void PerformCreate(Bundle savedInstanceState)
		{
			base.PerformCreate(savedInstanceState);
			SupportFragmentManager.MoveToState(Fragment.FragmentState.Created);
		}

		internal override void PerformStart()
		{
			base.PerformStart();
			SupportFragmentManager.MoveToState(Fragment.FragmentState.ActivityCreated);
			SupportFragmentManager.StateSaved = false;
			SupportFragmentManager.ExecutePendingTransactions();
			SupportFragmentManager.MoveToState(Fragment.FragmentState.Started);
		}

		internal override void PerformResume()
		{
			SupportFragmentManager.StateSaved = false;
			base.PerformResume();
			SupportFragmentManager.ExecutePendingTransactions();
			SupportFragmentManager.MoveToState(Fragment.FragmentState.Resumed);
		}

		internal override void PerformPause()
		{
			SupportFragmentManager.MoveToState(Fragment.FragmentState.Started);
			base.PerformPause();
		}

		internal override void PerformStop()
		{
			SupportFragmentManager.MoveToState(Fragment.FragmentState.ActivityCreated);
			base.PerformStop();
			if (!IsFinishing)
			{
				SupportFragmentManager.SaveState();
				SupportFragmentManager.StateSaved = true;
			}
		}

		internal override void PerformDestroy()
		{
			SupportFragmentManager.MoveToState(Fragment.FragmentState.Initializing);
			base.PerformDestroy();
		}

		/// <summary>Pops the fragment back stack first; with nothing to pop the activity finishes.</summary>
		public override void OnBackPressed()
		{
			if (!SupportFragmentManager.PopBackStackImmediate())
				base.OnBackPressed();
		}

		internal override void CreateOptionsMenu(IMenu menu)
		{
			SupportFragmentManager.DispatchCreateOptionsMenu(menu, MenuInflater);
			SupportFragmentManager.DispatchPrepareOptionsMenu(menu);
		}

		internal override bool SelectOptionsItem(IMenuItem item)
		{
			return SupportFragmentManager.DispatchOptionsItemSelected(item);
		}
	}

	/// <summary>Keeps a host's fragments, runs their transactions and back stack.</summary>
	public class FragmentManager : Java.Lang.Object
	{
		readonly FragmentActivity _activity;
		readonly Fragment _parent;
		readonly List<Fragment> _added = new List<Fragment>();
		readonly List<BackStackRecord> _backStack = new List<BackStackRecord>();
		readonly List<Action> _pending = new List<Action>();
		bool _executing;
		internal Fragment.FragmentState State;
		internal bool StateSaved;

		internal FragmentManager(FragmentActivity activity, Fragment parent)
		{
			_activity = activity;
			_parent = parent;
		}

		FragmentActivity Activity { get { return _activity ?? _parent.Activity; } }

		public IList<Fragment> Fragments { get { return _added.ToList(); } }

		public int BackStackEntryCount { get { return _backStack.Count; } }

		public FragmentTransaction BeginTransaction()
		{
			return new BackStackRecord(this);
		}

		public IBackStackEntry GetBackStackEntryAt(int index)
		{
			return _backStack[index];
		}

		public Fragment FindFragmentById(int id)
		{
			for (int i = _added.Count - 1; i >= 0; i--)
			{
				if (_added[i].ContainerId == id)
					return _added[i];
			}
			return BackStackFragments().LastOrDefault(f => f.ContainerId == id);
		}

		public Fragment FindFragmentByTag(string tag)
		{
			if (tag == null)
				return null;
			for (int i = _added.Count - 1; i >= 0; i--)
			{
				if (_added[i].Tag == tag)
					return _added[i];
			}
			return BackStackFragments().LastOrDefault(f => f.Tag == tag);
		}

		IEnumerable<Fragment> BackStackFragments()
		{
			return _backStack.SelectMany(r => r.Ops.Select(op => op.Fragment)).Where(f => f.InBackStack && f.State != Fragment.FragmentState.Initializing);
		}

		public void PopBackStack()
		{
			Enqueue(() => PopBackStackState(null, 0), false);
		}

		public void PopBackStack(string name, int flags)
		{
			Enqueue(() => PopBackStackState(name, flags), false);
		}

		public bool PopBackStackImmediate()
		{
			// No state-loss check is made, unlike the support library, which throws
			// IllegalStateException when this is called after the state was saved.
			ExecutePendingTransactions();
			return PopBackStackState(null, 0);
		}

		public bool ExecutePendingTransactions()
		{
			if (_executing)
				return false;
			bool any = false;
			_executing = true;
			try
			{
				while (_pending.Count > 0)
				{
					var action = _pending[0];
					_pending.RemoveAt(0);
					action();
					any = true;
				}
			}
			finally
			{
				_executing = false;
			}
			return any;
		}

		internal void Enqueue(Action action, bool allowStateLoss)
		{
			if (!allowStateLoss && StateSaved)
				throw new Java.Lang.IllegalStateException("Can not perform this action after onSaveInstanceState");
			_pending.Add(action);
			if (_pending.Count == 1)
				new Handler(Looper.MainLooper).Post(() => ExecutePendingTransactions());
		}

		bool PopBackStackState(string name, int flags)
		{
			int index;
			if (name == null && (flags & (int)PopBackStackFlags.Inclusive) == 0)
			{
				index = _backStack.Count - 1;
			}
			else
			{
				// With Inclusive only the last entry of that name and those above it are popped;
				// the support library also pops entries right below it that carry the same name.
				// With entries A, B, B and "B" inclusive, one B is popped here and both there.
				index = _backStack.FindLastIndex(r => r.Name == name);
				if (name == null)
					index = 0;
				else if (index < 0)
					return false;
				else if ((flags & (int)PopBackStackFlags.Inclusive) == 0)
					index++;
			}
			if (index < 0 || index >= _backStack.Count)
				return false;
			for (int i = _backStack.Count - 1; i >= index; i--)
			{
				var record = _backStack[i];
				_backStack.RemoveAt(i);
				record.Reverse();
			}
			Activity?.InvalidateOptionsMenu();
			return true;
		}

		internal void AddToBackStack(BackStackRecord record)
		{
			_backStack.Add(record);
		}

		/// <summary>Adds a fragment and brings it up to this manager's state.</summary>
		internal void AddFragment(Fragment fragment)
		{
			if (_added.Contains(fragment))
				throw new Java.Lang.IllegalStateException("Fragment already added: " + fragment);
			fragment.FragmentManager = this;
			fragment.Activity = Activity;
			fragment.ParentFragment = _parent;
			fragment.Added = true;
			fragment.InBackStack = false;
			_added.Add(fragment);
			fragment.MoveTo(ExpectedState(fragment));
			Activity?.InvalidateOptionsMenu();
		}

		/// <summary>Removes a fragment: kept with no view while a back stack entry may bring it back, else destroyed.</summary>
		internal void RemoveFragment(Fragment fragment, bool inBackStack)
		{
			_added.Remove(fragment);
			fragment.Added = false;
			fragment.InBackStack = inBackStack;
			fragment.MoveTo(ExpectedState(fragment));
			Activity?.InvalidateOptionsMenu();
		}

		internal void DetachFragment(Fragment fragment)
		{
			fragment.Detached = true;
			fragment.MoveTo(ExpectedState(fragment));
		}

		internal void AttachFragment(Fragment fragment)
		{
			fragment.Detached = false;
			fragment.MoveTo(ExpectedState(fragment));
		}

		internal List<Fragment> AddedIn(int containerId)
		{
			return _added.Where(f => f.ContainerId == containerId).ToList();
		}

		Fragment.FragmentState ExpectedState(Fragment fragment)
		{
			if (!fragment.Added)
				return fragment.InBackStack && State > Fragment.FragmentState.Initializing ? Fragment.FragmentState.Created : Fragment.FragmentState.Initializing;
			if (fragment.Detached)
				return (Fragment.FragmentState)Math.Min((int)State, (int)Fragment.FragmentState.Created);
			return State;
		}

		/// <summary>Follows the host's state: every fragment moves with it.</summary>
		internal void MoveToState(Fragment.FragmentState state)
		{
			State = state;
			foreach (var fragment in _added.ToList())
				fragment.MoveTo(ExpectedState(fragment));
			if (state == Fragment.FragmentState.Initializing)
			{
				foreach (var fragment in BackStackFragments().ToList())
					fragment.MoveTo(Fragment.FragmentState.Initializing);
			}
		}

		internal void SaveState()
		{
			foreach (var fragment in _added.ToList())
				fragment.SaveState(new Bundle());
		}

		IEnumerable<Fragment> MenuFragments()
		{
			return _added.Where(f => !f.Detached && f.MenuVisible && f.State >= Fragment.FragmentState.Created).ToList();
		}

		internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			foreach (var fragment in MenuFragments())
			{
				if (fragment.HasOptionsMenu)
					fragment.OnCreateOptionsMenu(menu, inflater);
				fragment.ChildManagerIfAny?.DispatchCreateOptionsMenu(menu, inflater);
			}
		}

		internal void DispatchPrepareOptionsMenu(IMenu menu)
		{
			foreach (var fragment in MenuFragments())
			{
				if (fragment.HasOptionsMenu)
					fragment.OnPrepareOptionsMenu(menu);
				fragment.ChildManagerIfAny?.DispatchPrepareOptionsMenu(menu);
			}
		}

		internal bool DispatchOptionsItemSelected(IMenuItem item)
		{
			foreach (var fragment in MenuFragments())
			{
				if (fragment.HasOptionsMenu && fragment.OnOptionsItemSelected(item))
					return true;
				if (fragment.ChildManagerIfAny != null && fragment.ChildManagerIfAny.DispatchOptionsItemSelected(item))
					return true;
			}
			return false;
		}

		public interface IBackStackEntry : Android.Runtime.IJavaObject
		{
			string Name { get; }
		}
	}

	/// <summary>A set of fragment operations, run together on commit.</summary>
	public abstract class FragmentTransaction : Java.Lang.Object
	{
		public abstract FragmentTransaction Add(Fragment fragment, string tag);

		public abstract FragmentTransaction Add(int containerViewId, Fragment fragment);

		public abstract FragmentTransaction Add(int containerViewId, Fragment fragment, string tag);

		public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment);

		public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag);

		public abstract FragmentTransaction Remove(Fragment fragment);

		public abstract FragmentTransaction Attach(Fragment fragment);

		public abstract FragmentTransaction Detach(Fragment fragment);

		public abstract FragmentTransaction AddToBackStack(string name);

		public abstract int Commit();

		public abstract int CommitAllowingStateLoss();

		public abstract void CommitNow();

		public abstract void CommitNowAllowingStateLoss();
	}

	sealed class BackStackRecord : FragmentTransaction, FragmentManager.IBackStackEntry
	{
		internal enum OpKind
		{
			Add,
			Remove,
			Attach,
			Detach,
		}

		internal struct Op
		{
			public OpKind Kind;
			public Fragment Fragment;
		}

		readonly FragmentManager _manager;
		readonly List<(OpKind Kind, Fragment Fragment, int ContainerId, string Tag, bool Replace)> _requested = new List<(OpKind, Fragment, int, string, bool)>();
		internal readonly List<Op> Ops = new List<Op>();
		bool _addToBackStack;
		bool _committed;

		public BackStackRecord(FragmentManager manager)
		{
			_manager = manager;
		}

		public string Name { get; private set; }

		FragmentTransaction Request(OpKind kind, Fragment fragment, int containerId, string tag, bool replace)
		{
			_requested.Add((kind, fragment, containerId, tag, replace));
			return this;
		}

		public override FragmentTransaction Add(Fragment fragment, string tag)
		{
			return Request(OpKind.Add, fragment, 0, tag, false);
		}

		public override FragmentTransaction Add(int containerViewId, Fragment fragment)
		{
			return Request(OpKind.Add, fragment, containerViewId, null, false);
		}

		public override FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
		{
			return Request(OpKind.Add, fragment, containerViewId, tag, false);
		}

		public override FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			return Request(OpKind.Add, fragment, containerViewId, null, true);
		}

		public override FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
		{
			return Request(OpKind.Add, fragment, containerViewId, tag, true);
		}

		public override FragmentTransaction Remove(Fragment fragment)
		{
			return Request(OpKind.Remove, fragment, 0, null, false);
		}

		public override FragmentTransaction Attach(Fragment fragment)
		{
			return Request(OpKind.Attach, fragment, 0, null, false);
		}

		public override FragmentTransaction Detach(Fragment fragment)
		{
			return Request(OpKind.Detach, fragment, 0, null, false);
		}

		public override FragmentTransaction AddToBackStack(string name)
		{
			_addToBackStack = true;
			Name = name;
			return this;
		}

		int CommitInternal(bool allowStateLoss)
		{
			if (_committed)
				throw new Java.Lang.IllegalStateException("commit already called");
			_committed = true;
			_manager.Enqueue(Run, allowStateLoss);
			return _addToBackStack ? _manager.BackStackEntryCount : -1;
		}

		public override int Commit()
		{
			return CommitInternal(false);
		}

		public override int CommitAllowingStateLoss()
		{
			return CommitInternal(true);
		}

		public override void CommitNow()
		{
			// The transaction runs at once with no state-loss check and may add itself to the back
			// stack; the support library's commitNow throws IllegalStateException after the state
			// was saved and when AddToBackStack was called.
			CommitNowAllowingStateLoss();
		}

		public override void CommitNowAllowingStateLoss()
		{
			_committed = true;
			Run();
		}

		void Run()
		{
			foreach (var request in _requested)
			{
				var fragment = request.Fragment;
				switch (request.Kind)
				{
					case OpKind.Add:
						if (request.Replace)
						{
							foreach (var old in _manager.AddedIn(request.ContainerId))
							{
								if (old == fragment)
									continue;
								_manager.RemoveFragment(old, _addToBackStack);
								Ops.Add(new Op { Kind = OpKind.Remove, Fragment = old });
							}
						}
						fragment.ContainerId = request.ContainerId;
						// A tag differing from the fragment's current one overwrites it, and a new
						// container id replaces the old one; the support library throws
						// IllegalStateException for both.
						if (request.Tag != null)
							fragment.Tag = request.Tag;
						_manager.AddFragment(fragment);
						Ops.Add(new Op { Kind = OpKind.Add, Fragment = fragment });
						break;
					case OpKind.Remove:
						_manager.RemoveFragment(fragment, _addToBackStack);
						Ops.Add(new Op { Kind = OpKind.Remove, Fragment = fragment });
						break;
					case OpKind.Attach:
						_manager.AttachFragment(fragment);
						Ops.Add(new Op { Kind = OpKind.Attach, Fragment = fragment });
						break;
					case OpKind.Detach:
						_manager.DetachFragment(fragment);
						Ops.Add(new Op { Kind = OpKind.Detach, Fragment = fragment });
						break;
				}
			}
			if (_addToBackStack)
				_manager.AddToBackStack(this);
		}

		/// <summary>Undoes the operations, last first (a back stack pop).</summary>
		internal void Reverse()
		{
			for (int i = Ops.Count - 1; i >= 0; i--)
			{
				var op = Ops[i];
				switch (op.Kind)
				{
					case OpKind.Add:
						_manager.RemoveFragment(op.Fragment, false);
						break;
					case OpKind.Remove:
						_manager.AddFragment(op.Fragment);
						break;
					case OpKind.Attach:
						_manager.DetachFragment(op.Fragment);
						break;
					case OpKind.Detach:
						_manager.AttachFragment(op.Fragment);
						break;
				}
			}
		}
	}

	/// <summary>A fragment shown in its own dialog window.</summary>
	public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
	{
		public const int StyleNormal = 0;
		public const int StyleNoTitle = 1;
		public const int StyleNoFrame = 2;
		public const int StyleNoInput = 3;

		bool _cancelable = true;
		bool _viewDestroyed;
		bool _dismissed = true;

		public Dialog Dialog { get; private set; }

		public bool ShowsDialog { get; set; } = true;

		public int Style { get; private set; }

		public int Theme { get; private set; }

		public bool Cancelable
		{
			get { return _cancelable; }
			set
			{
				_cancelable = value;
				Dialog?.SetCancelable(value);
			}
		}

		public void SetStyle(int style, int theme)
		{
			// Style and theme are only stored and the style is never applied; the support library
			// uses it to remove the dialog's title or block its input, and picks a panel theme for
			// StyleNoFrame and StyleNoInput when theme is 0.
			Style = style;
			Theme = theme;
		}

		public void Show(FragmentManager manager, string tag)
		{
			_dismissed = false;
			manager.BeginTransaction().Add(this, tag).Commit();
		}

		public void Dismiss()
		{
			DismissInternal(false);
		}

		public void DismissAllowingStateLoss()
		{
			DismissInternal(true);
		}

		void DismissInternal(bool allowStateLoss)
		{
			if (_dismissed)
				return;
			_dismissed = true;
			if (Dialog != null)
				Dialog.Dismiss();
			_viewDestroyed = true;
			if (FragmentManager != null && Added)
			{
				var transaction = FragmentManager.BeginTransaction().Remove(this);
				if (allowStateLoss)
					transaction.CommitAllowingStateLoss();
				else
					transaction.Commit();
			}
		}

		public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			return new Dialog(Activity, Theme);
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			ShowsDialog = ContainerId == 0;
		}

		internal override ViewGroup FindContainer()
		{
			if (ShowsDialog)
			{
				_viewDestroyed = false;
				Dialog = OnCreateDialog(null);
				return null;
			}
			return base.FindContainer();
		}

		internal override void AttachView(ViewGroup container)
		{
			if (ShowsDialog)
				Dialog.SetContentView(View);
			else
				base.AttachView(container);
		}

		internal override void DetachView()
		{
			if (!ShowsDialog)
				base.DetachView();
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			if (ShowsDialog && Dialog != null)
			{
				Dialog.SetCancelable(_cancelable);
				Dialog.SetOnCancelListener(this);
				Dialog.SetOnDismissListener(this);
			}
		}

		public override void OnStart()
		{
			base.OnStart();
			if (Dialog != null)
			{
				_viewDestroyed = false;
				Dialog.Show();
			}
		}

		public override void OnStop()
		{
			base.OnStop();
			Dialog?.Hide();
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			if (Dialog != null)
			{
				_viewDestroyed = true;
				Dialog.SetOnDismissListener(null);
				Dialog.Dismiss();
				if (!_dismissed)
					OnDismiss(Dialog);
				Dialog = null;
			}
		}

		public virtual void OnCancel(IDialogInterface dialog)
		{
		}

		public virtual void OnDismiss(IDialogInterface dialog)
		{
			if (!_viewDestroyed)
				DismissInternal(true);
		}
	}
}
