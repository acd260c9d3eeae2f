/*
 * Provides the JSON converters used when reading: one for post models and one for suggestion
 * search items.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Suggestions;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using Newtonsoft.Json;

namespace RenvaRex.Droid.Services
{
    public class JsonSettingsService : IJsonSettingsService
    {
        private readonly List<JsonConverter> _readConverters;
        
        public JsonSettingsService()
        {
            _readConverters = new List<JsonConverter>()
            {
                new PostModelConverter(),
                new SuggestionSearchItemConverter()
            };
        }

        /// <summary>
        /// Returns the same list instance on every call, so a change a caller makes is seen by all
        /// later callers.
        /// </summary>
        public IList<JsonConverter> GetReadConverters()
        {
            return _readConverters;
        }
    }
}
