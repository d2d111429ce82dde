namespace Zalvidor.Droid.Interfaces
{
	/// <summary>
	/// A fragment told by BaseActivity.PopBackStack that it is about to be popped.
	/// </summary>
	public interface PopListener
	{
		void OnPop();
	}
}
