// Stand-in for Mono.Android (no Android workload here): Android.Icu.Util.Currency, a currency by its ISO 4217 code.
namespace Android.Icu.Util;

public class Currency : Java.Lang.Object
{
    Currency(string currencyCode)
    {
        CurrencyCode = currencyCode;
    }

    public string CurrencyCode { get; }

    public static Currency GetInstance(string theISOCode) => new Currency(theISOCode);
}
