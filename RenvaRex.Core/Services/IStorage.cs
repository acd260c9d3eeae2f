/*
 * Keyed object storage with typed get and insert, plus clearing every stored entry.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    public interface IStorage
    {
        Task<T> GetObjectAsync<T>(string key);
        Task InsertObjectAsync<T>(string key, T value);
        Task ClearEverythingAsync();
    }
}
