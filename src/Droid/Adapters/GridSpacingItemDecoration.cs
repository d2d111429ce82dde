using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace Zalvidor.Droid.Adapters
{
	/// <summary>
	/// Equal spacing between the cells of a grid. With includeEdge the outer edges get the same
	/// spacing too; without it the cells touch the edges.
	/// </summary>
	public class GridSpacingItemDecoration : RecyclerView.ItemDecoration
	{
		readonly int _spanCount;
		readonly int _spacing;
		readonly bool _includeEdge;

		public GridSpacingItemDecoration(int spanCount, int spacing, bool includeEdge)
		{
			_spanCount = spanCount;
			_spacing = spacing;
			_includeEdge = includeEdge;
		}

		/// <summary>
		/// Each cell gets a share of the spacing on its left and right, so that all cells end up
		/// the same width. For example 4 columns, 8 px and edges: column 0 gets 8 and 6, column 1
		/// gets 2 and 4.
		/// </summary>
		public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
		{
			int position = parent.GetChildLayoutPosition(view);
			int column = position % _spanCount;

			if (_includeEdge)
			{
				outRect.Left = _spacing - column * _spacing / _spanCount;
				outRect.Right = (column + 1) * _spacing / _spanCount;

				if (position < _spanCount)
				{
					outRect.Top = _spacing;
				}
				outRect.Bottom = _spacing;
			}
			else
			{
				outRect.Left = column * _spacing / _spanCount;
				outRect.Right = _spacing - (column + 1) * _spacing / _spanCount;

				if (position >= _spanCount)
				{
					outRect.Top = _spacing;
				}
			}
		}
	}
}
