// Stand-in for Google Play services (no Android workload here): Android.Gms.Common.Apis.ApiException, a failed Play services call with its status code.

namespace Android.Gms.Common.Apis;

public class ApiException : Java.Lang.Exception
{
    public ApiException(int statusCode, string message)
        : base(message)
    {
        StatusCode = statusCode;
    }

    public int StatusCode { get; }
}
