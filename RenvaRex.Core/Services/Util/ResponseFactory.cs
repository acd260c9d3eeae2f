/*
 * Builds JResponse envelopes in three ways: from raw JSON text, from an explicit result, message
 * and status, or from an exception. An empty body becomes a Failed response naming the URL instead
 * of being deserialized. Exceptions map to Canceled when they are a TaskCanceledException and to
 * Failed otherwise, and a null exception is rejected.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities;
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Util
{
    /// <inheritdoc cref="IResponseFactory"/>
    public class ResponseFactory : IResponseFactory
    {
        private readonly IJsonService _jsonService;

        /// <inheritdoc cref="IResponseFactory.JsonService"/>
        public IJsonService JsonService => _jsonService;

        /// <summary>
        /// Initializes an instance of <see cref="ResponseFactory"/>.
        /// </summary>
        public ResponseFactory(IJsonService jsonService)
        {
            _jsonService = jsonService;
        }

        /// <inheritdoc cref="IResponseFactory.Create{T}(string, string)"/>
        public JResponse<T> Create<T>(string json, string url)
        {
            // Null and empty both count as empty, while whitespace-only text still reaches the
            // deserializer.
            if (string.IsNullOrEmpty(json))
            {
                return new JResponse<T>
                {
                    Status = ResponseStatus.Failed,
                    ErrorMessage = "Empty Response from server calling " + url
                };
            }

            return JsonService.DeserializeObject<JResponse<T>>(json);
        }

        /// <inheritdoc cref="IResponseFactory.Create{T}(T, string, ResponseStatus)"/>
        public JResponse<T> Create<T>(T result, string errorMessage, ResponseStatus status)
        {
            return new JResponse<T>
            {
                ErrorMessage = errorMessage,
                Result = result,
                Status = status
            };
        }

        /// <inheritdoc cref="IResponseFactory.Create{T}(Exception)"/>
        public JResponse<T> Create<T>(Exception e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            return new JResponse<T>
            {
                Status = e is TaskCanceledException ? ResponseStatus.Canceled : ResponseStatus.Failed,
                ErrorMessage = e.Message
            };
        }
    }
}
