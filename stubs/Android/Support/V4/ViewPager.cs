// Stand-in for the pager and refresh widgets of the Android Support library v4 (Xamarin.Android.Support.Core.UI and
// .Fragment): PagerAdapter, ViewPager, FragmentPagerAdapter, FragmentStatePagerAdapter and SwipeRefreshLayout.
// A ViewPager keeps its current page and the pages beside it instantiated, as on a phone.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
	/// <summary>Supplies the pages of a ViewPager.</summary>
	public abstract class PagerAdapter : Java.Lang.Object
	{
		public const int PositionUnchanged = -1;
		public const int PositionNone = -2;

		internal ViewPager Pager;

		public abstract int Count { get; }

		public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			throw new Java.Lang.UnsupportedOperationException("Required method instantiateItem was not overridden");
		}

		public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
		{
			throw new Java.Lang.UnsupportedOperationException("Required method destroyItem was not overridden");
		}

		public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue);

		public virtual void StartUpdate(ViewGroup container)
		{
		}

		public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object objectValue)
		{
		}

		public virtual void FinishUpdate(ViewGroup container)
		{
		}

		public virtual int GetItemPosition(Java.Lang.Object objectValue)
		{
			return PositionUnchanged;
		}

		public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
		{
			return null;
		}

		public string GetPageTitle(int position)
		{
			return GetPageTitleFormatted(position)?.ToString();
		}

		public void NotifyDataSetChanged()
		{
			Pager?.DataSetChanged();
		}
	}

	/// <summary>Pages side by side; the current one is on screen, the device swipes with SetCurrentItem.</summary>
	public class ViewPager : ViewGroup
	{
		readonly List<(int Position, Java.Lang.Object Object)> _items = new List<(int, Java.Lang.Object)>();
		readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
		PagerAdapter _adapter;
		bool _populated;
		bool _populatePosted;

		public ViewPager(Context context) : base(context)
		{
		}

		public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<PageSelectedEventArgs> PageSelected;

		public int CurrentItem { get; private set; }

		/// <summary>
		/// Any value is kept in this stub. The library's setter raises values below 1 to 1.
		/// </summary>
		public int OffscreenPageLimit { get; set; } = 1;

		public PagerAdapter Adapter
		{
			get { return _adapter; }
			set
			{
				if (_adapter != null)
				{
					_adapter.Pager = null;
					_adapter.StartUpdate(this);
					foreach (var item in _items)
						_adapter.DestroyItem(this, item.Position, item.Object);
					_adapter.FinishUpdate(this);
					_items.Clear();
				}
				_adapter = value;
				CurrentItem = 0;
				_populated = false;
				if (value != null)
				{
					value.Pager = this;
					PostPopulate();
				}
			}
		}

		/// <summary>The view of the page on screen.</summary>
		public Android.Views.View CurrentPageView
		{
			get
			{
				var current = _items.FirstOrDefault(i => i.Position == CurrentItem).Object;
				if (current == null)
					return null;
				for (int i = 0; i < ChildCount; i++)
				{
					if (_adapter.IsViewFromObject(GetChildAt(i), current))
						return GetChildAt(i);
				}
				return null;
			}
		}

		public void AddOnPageChangeListener(IOnPageChangeListener listener)
		{
			_listeners.Add(listener);
		}

		public void RemoveOnPageChangeListener(IOnPageChangeListener listener)
		{
			_listeners.Remove(listener);
		}

		/// <summary>
		/// This stub ignores smoothScroll: the page changes at once, and listeners get a single
		/// OnPageScrolled with offset 0. The library animates the scroll when smoothScroll is true.
		/// </summary>
		public void SetCurrentItem(int item, bool smoothScroll)
		{
			if (_adapter == null || _adapter.Count == 0)
			{
				CurrentItem = item;
				return;
			}
			item = Math.Max(0, Math.Min(_adapter.Count - 1, item));
			if (item == CurrentItem && _populated)
				return;
			bool changed = item != CurrentItem;
			CurrentItem = item;
			if (_populated)
				Populate();
			if (changed)
			{
				foreach (var listener in _listeners.ToArray())
					listener.OnPageSelected(item);
				PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
				foreach (var listener in _listeners.ToArray())
					listener.OnPageScrolled(item, 0f, 0);
			}
		}

		void PostPopulate()
		{
			if (_populatePosted)
				return;
			_populatePosted = true;
			Post(() =>
			{
				_populatePosted = false;
				Populate();
			});
		}

		/// <summary>Instantiates the current page and OffscreenPageLimit pages each side; destroys the rest.</summary>
		internal void Populate()
		{
			if (_adapter == null)
				return;
			_populated = true;
			int count = _adapter.Count;
			CurrentItem = count == 0 ? 0 : Math.Max(0, Math.Min(count - 1, CurrentItem));
			int start = Math.Max(0, CurrentItem - OffscreenPageLimit);
			int end = Math.Min(count - 1, CurrentItem + OffscreenPageLimit);
			_adapter.StartUpdate(this);
			foreach (var item in _items.Where(i => i.Position < start || i.Position > end).ToList())
			{
				_adapter.DestroyItem(this, item.Position, item.Object);
				_items.Remove(item);
			}
			for (int position = start; position <= end; position++)
			{
				if (!_items.Any(i => i.Position == position))
					_items.Add((position, _adapter.InstantiateItem(this, position)));
			}
			_items.Sort((a, b) => a.Position.CompareTo(b.Position));
			var current = _items.FirstOrDefault(i => i.Position == CurrentItem).Object;
			if (current != null)
				_adapter.SetPrimaryItem(this, CurrentItem, current);
			_adapter.FinishUpdate(this);
		}

		/// <summary>
		/// In this stub, CurrentItem keeps its number when the current page moves to a new position
		/// or is dropped, and Populate only clamps it to the new count. The library moves the
		/// current item to follow that page.
		/// </summary>
		internal void DataSetChanged()
		{
			_adapter.StartUpdate(this);
			for (int i = _items.Count - 1; i >= 0; i--)
			{
				var item = _items[i];
				int position = _adapter.GetItemPosition(item.Object);
				if (position == PagerAdapter.PositionNone)
				{
					_items.RemoveAt(i);
					_adapter.DestroyItem(this, item.Position, item.Object);
				}
				else if (position >= 0)
				{
					_items[i] = (position, item.Object);
				}
			}
			_adapter.FinishUpdate(this);
			if (_populated)
				Populate();
		}

		public interface IOnPageChangeListener : IJavaObject
		{
			void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

			void OnPageScrollStateChanged(int state);

			void OnPageSelected(int position);
		}

		public class PageSelectedEventArgs : EventArgs
		{
			public PageSelectedEventArgs(int position)
			{
				Position = position;
			}

			public int Position { get; }
		}
	}
}

namespace Android.Support.V4.App
{
	/// <summary>What both fragment pager adapters share: one transaction a pager update, and the primary page.</summary>
	public abstract class FragmentPagerAdapterBase : Android.Support.V4.View.PagerAdapter
	{
		protected readonly FragmentManager _fragmentManager;
		protected FragmentTransaction _transaction;
		protected Fragment _primary;

		protected FragmentPagerAdapterBase(FragmentManager fm)
		{
			_fragmentManager = fm;
		}

		public abstract Fragment GetItem(int position);

		public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object objectValue)
		{
			var fragment = (Fragment)objectValue;
			if (fragment == _primary)
				return;
			if (_primary != null)
			{
				_primary.SetMenuVisibility(false);
				_primary.UserVisibleHint = false;
			}
			fragment.SetMenuVisibility(true);
			fragment.UserVisibleHint = true;
			_primary = fragment;
		}

		public override void FinishUpdate(ViewGroup container)
		{
			if (_transaction != null)
			{
				_transaction.CommitNowAllowingStateLoss();
				_transaction = null;
			}
		}

		public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue)
		{
			return ((Fragment)objectValue).View == view;
		}
	}

	/// <summary>Pages that are fragments; pages out of range are detached but kept.</summary>
	public abstract class FragmentPagerAdapter : FragmentPagerAdapterBase
	{
		protected FragmentPagerAdapter(FragmentManager fm) : base(fm)
		{
		}

		public virtual long GetItemId(int position)
		{
			return position;
		}

		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			if (_transaction == null)
				_transaction = _fragmentManager.BeginTransaction();
			var name = "android:switcher:" + container.Id + ":" + GetItemId(position);
			var fragment = _fragmentManager.FindFragmentByTag(name);
			if (fragment != null)
			{
				_transaction.Attach(fragment);
			}
			else
			{
				fragment = GetItem(position);
				_transaction.Add(container.Id, fragment, name);
			}
			if (fragment != _primary)
			{
				fragment.SetMenuVisibility(false);
				fragment.UserVisibleHint = false;
			}
			return fragment;
		}

		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
		{
			if (_transaction == null)
				_transaction = _fragmentManager.BeginTransaction();
			_transaction.Detach((Fragment)objectValue);
		}
	}

	/// <summary>Pages that are fragments; pages out of range are removed.</summary>
	public abstract class FragmentStatePagerAdapter : FragmentPagerAdapterBase
	{
		readonly Dictionary<int, Fragment> _fragments = new Dictionary<int, Fragment>();

		protected FragmentStatePagerAdapter(FragmentManager fm) : base(fm)
		{
		}

		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			if (_fragments.TryGetValue(position, out var existing))
				return existing;
			if (_transaction == null)
				_transaction = _fragmentManager.BeginTransaction();
			var fragment = GetItem(position);
			fragment.SetMenuVisibility(false);
			fragment.UserVisibleHint = false;
			_fragments[position] = fragment;
			_transaction.Add(container.Id, fragment);
			return fragment;
		}

		/// <summary>
		/// In this stub a removed fragment keeps no saved state, so the page comes back new. The
		/// library saves each fragment's instance state on DestroyItem and gives it back when that
		/// position is instantiated again.
		/// </summary>
		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
		{
			if (_transaction == null)
				_transaction = _fragmentManager.BeginTransaction();
			_fragments.Remove(position);
			_transaction.Remove((Fragment)objectValue);
		}
	}
}

namespace Android.Support.V4.Widget
{
	/// <summary>Pull to refresh: the device pulls with PerformRefresh.</summary>
	public class SwipeRefreshLayout : ViewGroup
	{
		IOnRefreshListener _listener;

		public SwipeRefreshLayout(Context context) : base(context)
		{
		}

		public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public bool Refreshing { get; set; }

		public void SetOnRefreshListener(IOnRefreshListener listener)
		{
			_listener = listener;
		}

		/// <summary>The user pulls down: the spinner shows and the listener is told.</summary>
		public void PerformRefresh()
		{
			if (!Enabled || Refreshing)
				return;
			Refreshing = true;
			_listener?.OnRefresh();
		}

		public interface IOnRefreshListener : IJavaObject
		{
			void OnRefresh();
		}
	}
}
