namespace Zalvidor.WebApi
{
	/// <summary>
	/// Where a chat was opened from.
	/// </summary>
	public enum WebChatActionSourceId
	{
		Feed
	}
}
