namespace Zalvidor.WebApi
{
	/// <summary>
	/// The server's "errorCode" strings: member names are the wire values.
	/// </summary>
	public enum ErrorCodes
	{
		UnknownError,
		ExpiredAccessToken,
		AgeRestriction,
		MissingFacebookInfo,
		MissingBirthYear,
		MissingFacebookPhoto,
		CheckInThrottleError,
		ActiveSubscriptionRequired,
		AppUpdateRequired,
		InactiveUserSuperLikeError
	}
}
