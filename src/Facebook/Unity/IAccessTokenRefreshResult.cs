/*
 * Result of an access-token refresh exposing one read-only AccessToken property.
 */
namespace Facebook.Unity
{
	public interface IAccessTokenRefreshResult : IResult
	{
		AccessToken AccessToken
		{
			get;
		}
	}
}
