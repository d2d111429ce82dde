namespace Zalvidor.ViewModel
{
	/// <summary>
	/// How the user rates another user; RatingRequest maps it to the server's action.
	/// </summary>
	public enum Rating
	{
		Like,
		Dislike,
		Superlike
	}
}
