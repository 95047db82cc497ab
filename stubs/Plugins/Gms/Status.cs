// Stands in for Google Play services' Com.Google.Android.Gms.Common.Api.Status, the status every
// Result (src/Com) hands back.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
