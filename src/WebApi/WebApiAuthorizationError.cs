/*
 * The reason a session could not be renewed: either there was no refresh token, or the refresh
 * call failed.
 */
namespace Zalvidor.WebApi
{
	public enum WebApiAuthorizationError
	{
		NoRefreshToken,
		RefreshFailed
	}
}
