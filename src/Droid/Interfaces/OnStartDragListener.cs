using Android.Support.V7.Widget;

namespace Zalvidor.Droid.Interfaces
{
	/// <summary>
	/// Starts dragging a list row, for example when its drag handle is touched.
	/// </summary>
	public interface OnStartDragListener
	{
		void OnStartDrag(RecyclerView.ViewHolder viewHolder);
	}
}
