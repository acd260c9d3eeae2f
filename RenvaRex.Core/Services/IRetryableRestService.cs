/*
 * Obsolete retry contract for calls returning a JResponse wrapper, which yields the inner T; its
 * attributes point callers to IRetryableService.
 */
using RenvaRex.Core.Models;
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    [Obsolete("Use IRetryableService - if the service you are calling is returning a JResponse<T> you should also convert it to return T instead.")]
    public interface IRetryableRestService
    {
        [Obsolete("Use the new ExecuteApiAsync or WithOptions<>()")]
        Task<T> ExecuteRestAsync<T>(
            Func<Task<JResponse<T>>> request,
            string generalError = null);

        /// <summary>
        /// Options here are typed on the JResponse wrapper, not on T.
        /// </summary>
        [Obsolete("Use the new ExecuteApiAsync or WithOptions<>()")]
        Task<T> ExecuteRestAsync<T>(
            Func<Task<JResponse<T>>> request,
            RetryableOptions<JResponse<T>> options);
    }
}
