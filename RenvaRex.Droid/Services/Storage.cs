using System.Threading.Tasks;
using Android.Content;
using Newtonsoft.Json;
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// Object storage of the app: each object is kept as JSON under its key in the application's own
    /// shared preferences file, so it survives a restart; a key that holds nothing reads as default.
    /// </summary>
    public class Storage : IStorage
    {
        private const string StorageName = "renvarex_storage";

        private readonly ISharedPreferences _sharedPreferences;

        public Storage()
        {
            _sharedPreferences = Android.App.Application.Context.GetSharedPreferences(StorageName, FileCreationMode.Private);
        }

        public Task<T> GetObjectAsync<T>(string key)
        {
            var json = _sharedPreferences.GetString(key, null);
            return Task.FromResult(json == null ? default : JsonConvert.DeserializeObject<T>(json));
        }

        public Task InsertObjectAsync<T>(string key, T value)
        {
            _sharedPreferences.Edit().PutString(key, JsonConvert.SerializeObject(value)).Apply();
            return Task.CompletedTask;
        }

        public Task ClearEverythingAsync()
        {
            _sharedPreferences.Edit().Clear().Apply();
            return Task.CompletedTask;
        }
    }
}
