// Stand-in for the Android Support Design library (Xamarin.Android.Support.Design): AppBarLayout,
// CoordinatorLayout and TabLayout. The device selects a tab with TabLayout.Tab.Select.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
	public class AppBarLayout : LinearLayout
	{
		public AppBarLayout(Context context) : base(context)
		{
			Orientation = Orientation.Vertical;
		}

		public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Orientation = Orientation.Vertical;
		}

		public bool Expanded { get; private set; } = true;

		/// <summary>
		/// The animate argument is ignored and nothing collapses; only Expanded changes.
		/// </summary>
		public void SetExpanded(bool expanded, bool animate)
		{
			Expanded = expanded;
		}
	}

	public class CoordinatorLayout : ViewGroup
	{
		public CoordinatorLayout(Context context) : base(context)
		{
		}

		public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected internal override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p)
		{
			return new LayoutParams(p);
		}

		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p)
		{
			return p is LayoutParams;
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public LayoutParams(ViewGroup.LayoutParams p) : base(p)
			{
			}
		}
	}

	/// <summary>A tab declared in a layout; the TabLayout it is inflated into turns it into a tab.</summary>
	public class TabItem : View
	{
		/// <summary>
		/// Only android:text is read; the Design library's TabItem also reads the icon and custom
		/// layout attributes.
		/// </summary>
		public TabItem(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var text = attrs.GetAttributeValue("http://schemas.android.com/apk/res/android", "text");
			Text = text != null ? context.Resources.ResolveText(text) : null;
		}

		public string Text { get; }
	}

	/// <summary>A row of tabs; set up with a ViewPager, tabs and pages follow each other.</summary>
	public class TabLayout : HorizontalScrollView
	{
		readonly List<Tab> _tabs = new List<Tab>();
		Tab _selected;
		ViewPager _viewPager;
		PageListener _pageListener;

		public TabLayout(Context context) : base(context)
		{
		}

		public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<TabSelectedEventArgs> TabSelected;

		public event EventHandler<TabUnselectedEventArgs> TabUnselected;

		public event EventHandler<TabReselectedEventArgs> TabReselected;

		public int TabCount { get { return _tabs.Count; } }

		public int SelectedTabPosition { get { return _selected != null ? _selected.Position : -1; } }

		public Tab GetTabAt(int index)
		{
			return index >= 0 && index < _tabs.Count ? _tabs[index] : null;
		}

		public Tab NewTab()
		{
			return new Tab(this);
		}

		public void AddTab(Tab tab)
		{
			tab.Position = _tabs.Count;
			_tabs.Add(tab);
			if (_selected == null)
				SelectTab(tab);
		}

		/// <summary>A TabItem written in the layout becomes a tab with its text.</summary>
		public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
		{
			// Views other than TabItem are added as ordinary children here, whereas the Design
			// library throws IllegalArgumentException for them.
			if (child is TabItem item)
				AddTab(NewTab().SetText(item.Text));
			else
				base.AddView(child, index, @params);
		}

		public void RemoveAllTabs()
		{
			_tabs.Clear();
			_selected = null;
		}

		/// <summary>One tab per page, titled by the adapter; the pager's page and the selected tab follow each other.</summary>
		public void SetupWithViewPager(ViewPager viewPager)
		{
			if (_viewPager != null && _pageListener != null)
				_viewPager.RemoveOnPageChangeListener(_pageListener);
			_viewPager = viewPager;
			RemoveAllTabs();
			if (viewPager == null)
				return;
			_pageListener = new PageListener(this);
			viewPager.AddOnPageChangeListener(_pageListener);
			var adapter = viewPager.Adapter;
			if (adapter != null)
			{
				for (int i = 0; i < adapter.Count; i++)
				{
					var tab = NewTab();
					tab.Text = adapter.GetPageTitle(i);
					tab.Position = _tabs.Count;
					_tabs.Add(tab);
				}
				if (_tabs.Count > 0)
					_selected = _tabs[Math.Min(viewPager.CurrentItem, _tabs.Count - 1)];
			}
		}

		internal void SelectTab(Tab tab)
		{
			if (tab == _selected)
			{
				if (tab != null)
					TabReselected?.Invoke(this, new TabReselectedEventArgs(tab));
				return;
			}
			var old = _selected;
			_selected = tab;
			if (old != null)
				TabUnselected?.Invoke(this, new TabUnselectedEventArgs(old));
			if (tab != null)
			{
				if (_viewPager != null && _viewPager.CurrentItem != tab.Position)
					_viewPager.SetCurrentItem(tab.Position, true);
				TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
			}
		}

		sealed class PageListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
		{
			readonly TabLayout _tabLayout;

			public PageListener(TabLayout tabLayout)
			{
				_tabLayout = tabLayout;
			}

			public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
			{
			}

			public void OnPageScrollStateChanged(int state)
			{
			}

			public void OnPageSelected(int position)
			{
				var tab = _tabLayout.GetTabAt(position);
				if (tab != null && tab != _tabLayout._selected)
					_tabLayout.SelectTab(tab);
			}
		}

		/// <summary>One tab: its text or icon; Select is the user's tap.</summary>
		public sealed class Tab : Java.Lang.Object
		{
			readonly TabLayout _parent;

			internal Tab(TabLayout parent)
			{
				_parent = parent;
			}

			public int Position { get; internal set; } = -1;

			public string Text { get; set; }

			public Drawable Icon { get; private set; }

			public bool IsSelected { get { return _parent._selected == this; } }

			public Tab SetIcon(int resId)
			{
				Icon = resId == 0 ? null : _parent.Resources.GetDrawable(resId);
				return this;
			}

			public Tab SetText(string text)
			{
				Text = text;
				return this;
			}

			public void Select()
			{
				_parent.SelectTab(this);
			}
		}

		public class TabSelectedEventArgs : EventArgs
		{
			public TabSelectedEventArgs(Tab tab)
			{
				Tab = tab;
			}

			public Tab Tab { get; }
		}

		public class TabUnselectedEventArgs : EventArgs
		{
			public TabUnselectedEventArgs(Tab tab)
			{
				Tab = tab;
			}

			public Tab Tab { get; }
		}

		public class TabReselectedEventArgs : EventArgs
		{
			public TabReselectedEventArgs(Tab tab)
			{
				Tab = tab;
			}

			public Tab Tab { get; }
		}
	}
}
