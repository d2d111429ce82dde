namespace Zalvidor.WebApi
{
	/// <summary>
	/// Where a profile was opened from; the value is the request code its screen returns with
	/// (BaseActivity.ProfileDetailRequest).
	/// </summary>
	public enum WebProfileActionSourceId
	{
		Feed = 1
	}
}
