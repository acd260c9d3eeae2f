// Stand-in for Mono.Android (no Android workload here): Android.Icu.Text.NumberFormat, a currency format of the current culture showing the currency's ISO code.
using System.Globalization;
using Android.Icu.Util;

namespace Android.Icu.Text;

public class NumberFormat : Java.Lang.Object
{
    NumberFormat()
    {
    }

    public static NumberFormat CurrencyInstance => new NumberFormat();

    public int MaximumFractionDigits { get; set; } = 2;

    public Currency Currency { get; set; }

    public string Format(double number)
    {
        var format = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
        format.CurrencyDecimalDigits = MaximumFractionDigits;
        if (Currency != null)
            format.CurrencySymbol = Currency.CurrencyCode;
        return number.ToString("C", format);
    }
}
