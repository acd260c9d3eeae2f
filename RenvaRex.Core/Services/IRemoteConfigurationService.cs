using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Values the app reads from remote configuration, with defaults until they are fetched.
    /// </summary>
    public interface IRemoteConfigurationService
    {
        Task<string?> GetInstanceToken();

        /// <summary>
        /// Makes the last fetched values the active ones; true when they changed.
        /// </summary>
        Task<bool> ApplyRemoteValues();

        Task FetchRemoteValuesAsync(int? cacheExpirationInSeconds = null);

        Task FetchAndApplyRemoteValuesAsync(int? cacheExpirationInSeconds = null);

        bool GetBoolean(string key);

        long GetLong(string key);

        double GetDouble(string key);

        string GetString(string key);

        Task SetDefaultValues();
    }
}
