using System.Net.Http.Headers;
using Newtonsoft.Json;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Models
{
    /// <summary>
    /// Envelope of a web API answer: the status, the result, error details and paging data.
    /// FromURL and ResponseHeaders are filled in by the client, not read from the body.
    /// </summary>
    public class JResponse<T> : IJResponse
    {
        public ResponseStatus Status { get; set; }

        public T Result { get; set; }

        public string ErrorMessage { get; set; }

        public string ErrorCode { get; set; }

        public bool Success => Status == ResponseStatus.Success;

        /// <summary>
        /// Token of the next page; passed back in to fetch it.
        /// </summary>
        public string Token { get; set; }

        public string SearchToken { get; set; }

        public Pagination Pagination { get; set; }

        [JsonIgnore]
        public string FromURL { get; set; }

        [JsonIgnore]
        public HttpResponseHeaders ResponseHeaders { get; set; }
    }
}
