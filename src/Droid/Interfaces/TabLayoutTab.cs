namespace Zalvidor.Droid.Interfaces
{
	/// <summary>
	/// A fragment shown as a tab of the main screen, with the tab's icons.
	/// </summary>
	public interface TabLayoutTab
	{
		int SelectedIconRes { get; }
		int UnSelectedIconRes { get; }
	}
}
