using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities;
using System;

namespace RenvaRex.Core.Services.Util
{
    /// <summary>
    /// Builds the JResponse envelopes that API calls return.
    /// </summary>
    public interface IResponseFactory
    {
        IJsonService JsonService { get; }

        /// <summary>
        /// Parses a response body; an empty body gives a Failed response naming the url.
        /// </summary>
        JResponse<T> Create<T>(string json, string url);

        JResponse<T> Create<T>(T result, string errorMessage, ResponseStatus status);

        /// <summary>
        /// A Canceled response for a cancelled task, otherwise a Failed one with the message.
        /// </summary>
        JResponse<T> Create<T>(Exception e);
    }
}
