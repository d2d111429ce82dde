namespace Zalvidor.ViewModel
{
	/// <summary>
	/// A view model showing a timeline of check-ins. Nothing is called through it yet.
	/// </summary>
	public interface ITimeline
	{
	}
}
