namespace Zalvidor.WebApi
{
	/// <summary>
	/// Sent by name as "superLikeType". No caller names a member yet.
	/// </summary>
	public enum SuperLikeType
	{
	}
}
