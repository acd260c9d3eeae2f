namespace RenvaRex.Core.Resources {
    /// <summary>
    ///   Look-ups by key, for keys that the code holds as data (captions, display names) rather than as
    ///   properties of this class.
    /// </summary>
    public partial class Strings {

        /// <summary>
        ///   The text for the key in the current culture, or null when no resource has that name.
        /// </summary>
        public static string GetString(string key) {
            return ResourceManager.GetString(key, resourceCulture);
        }

        /// <summary>
        ///   The text for the key, or the key itself when no resource has that name.
        /// </summary>
        public static string ResolveString(string key) {
            return string.IsNullOrEmpty(key) ? key : GetString(key) ?? key;
        }

        /// <summary>
        ///   The text for the key, or the fallback when the key is empty or no resource has that name.
        /// </summary>
        public static string ResolveString(string key, string fallback) {
            return string.IsNullOrEmpty(key) ? fallback : GetString(key) ?? fallback;
        }
    }
}
