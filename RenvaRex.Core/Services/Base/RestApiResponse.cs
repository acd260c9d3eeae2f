using System.Net;
using RenvaRex.Core.Models.ReportIssue;

namespace RenvaRex.Core.Services.Base
{
    /// <summary>
    /// Answer of an IRestApiService call: the body as T, the headers the services read and the
    /// HTTP status. Deconstructs to (result, headers) or (result, headers, status).
    /// </summary>
    public class RestApiResponse<T>
    {
        public RestApiResponse(T result, FAResponseHeaders headers, HttpStatusCode statusCode)
        {
            Result = result;
            Headers = headers;
            StatusCode = statusCode;
        }

        public T Result { get; }

        public FAResponseHeaders Headers { get; }

        public HttpStatusCode StatusCode { get; }

        public T Item1 => Result;

        public FAResponseHeaders Item2 => Headers;

        public void Deconstruct(out T result, out FAResponseHeaders headers)
        {
            result = Result;
            headers = Headers;
        }

        public void Deconstruct(out T result, out FAResponseHeaders headers, out HttpStatusCode statusCode)
        {
            result = Result;
            headers = Headers;
            statusCode = StatusCode;
        }
    }
}
