namespace Zalvidor.Droid.Interfaces
{
	/// <summary>
	/// An adapter whose rows can be moved by dragging or dismissed by swiping. Positions are those
	/// of the list the rows are shown in.
	/// </summary>
	public interface ItemTouchHelperAdapter
	{
		bool OnItemMove(int fromPosition, int toPosition);
		void OnItemDismiss(int position);
	}
}
