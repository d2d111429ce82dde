namespace Zalvidor.ViewModel
{
	/// <summary>
	/// Which kinds of places a check-in list shows.
	/// </summary>
	public enum CheckInPlacesType
	{
		All,
		Locations,
		Events
	}
}
