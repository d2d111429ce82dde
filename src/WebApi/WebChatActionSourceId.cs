namespace Zalvidor.WebApi
{
	/// <summary>
	/// Where a chat was opened from; the value is the request code its screen returns with
	/// (BaseActivity.ChatRequest).
	/// </summary>
	public enum WebChatActionSourceId
	{
		Feed = 3
	}
}
