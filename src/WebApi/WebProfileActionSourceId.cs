namespace Zalvidor.WebApi
{
	/// <summary>
	/// Where a profile was opened from.
	/// </summary>
	public enum WebProfileActionSourceId
	{
		Feed
	}
}
