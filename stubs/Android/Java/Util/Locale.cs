// Stand-in for Mono.Android (no Android workload here): Java.Util.Locale, the default locale taken from the current .NET culture.
using System.Globalization;

namespace Java.Util;

public sealed class Locale : Java.Lang.Object
{
    readonly string _language;
    readonly string _country;

    public Locale(string language, string country)
    {
        _language = language ?? string.Empty;
        _country = country ?? string.Empty;
    }

    /// <summary>The current culture as a locale; the invariant culture counts as en_US.</summary>
    public static Locale Default
    {
        get
        {
            var culture = CultureInfo.CurrentCulture;
            if (string.IsNullOrEmpty(culture.Name))
                return new Locale("en", "US");
            var parts = culture.Name.Split('-');
            return new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : string.Empty);
        }
    }

    public string Country => _country;

    public override string ToString() => _country.Length == 0 ? _language : _language + "_" + _country;
}
