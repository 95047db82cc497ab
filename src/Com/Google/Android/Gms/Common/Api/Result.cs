/*
 * Contract for a result object that reports its Status on request.
 */
using Facebook.Unity;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus();
	}
}
