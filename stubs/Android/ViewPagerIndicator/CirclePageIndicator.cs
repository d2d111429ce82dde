// Stand-in for the ViewPagerIndicator library's CirclePageIndicator: one circle per page of a ViewPager, the
// current page's filled; it follows the pager's page changes.
using System;
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace ViewPagerIndicator
{
	public class CirclePageIndicator : View, ViewPager.IOnPageChangeListener
	{
		ViewPager _viewPager;
		float _radius;
		int _pageColor;
		float _strokeWidth;

		public CirclePageIndicator(Context context) : this(context, null)
		{
		}

		public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		/// <summary>
		/// The page whose circle is filled.
		/// </summary>
		public int CurrentPage { get; private set; }

		public void SetRadius(float radius)
		{
			_radius = radius;
			Invalidate();
		}

		public void SetPageColor(int pageColor)
		{
			_pageColor = pageColor;
			Invalidate();
		}

		public void SetStrokeWidth(float strokeWidth)
		{
			_strokeWidth = strokeWidth;
			Invalidate();
		}

		/// <summary>
		/// The pager must have its adapter already.
		/// </summary>
		public void SetViewPager(ViewPager view)
		{
			if (_viewPager == view)
				return;
			if (view.Adapter == null)
				throw new InvalidOperationException("ViewPager does not have adapter instance.");
			_viewPager = view;
			_viewPager.AddOnPageChangeListener(this);
			CurrentPage = _viewPager.CurrentItem;
			Invalidate();
		}

		public void OnPageSelected(int position)
		{
			CurrentPage = position;
			Invalidate();
		}

		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
		{
		}

		public void OnPageScrollStateChanged(int state)
		{
		}
	}
}
