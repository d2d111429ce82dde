namespace Zalvidor.ViewModel
{
	/// <summary>
	/// Which kinds of places a check-in list shows. Locations and Events have the indexes of the
	/// check-in screen's tabs.
	/// </summary>
	public enum CheckInPlacesType
	{
		Locations,
		Events,
		All
	}
}
