using System.Globalization;

namespace RenvaRex.Core.Utilities.Extensions;

public static class IntExtensions
{
    /// <summary>
    /// A count as shown on screen: below a thousand as it is, then with one decimal and K or M,
    /// e.g. 950, 1.2K, 15K, 3.4M.
    /// </summary>
    public static string ToKiloFormat(this int count)
    {
        if (Math.Abs(count) >= 1_000_000)
            return (Math.Truncate(count / 100_000d) / 10).ToString("0.#", CultureInfo.InvariantCulture) + "M";

        if (Math.Abs(count) >= 1_000)
            return (Math.Truncate(count / 100d) / 10).ToString("0.#", CultureInfo.InvariantCulture) + "K";

        return count.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// "1 Catch", "12 Catches", "1.2K Catches"; zero gives "0 Catches".
    /// </summary>
    public static string ToCatchesCount(this int count) =>
        $"{count.ToKiloFormat()} {(count == 1 ? Strings.Catch : Strings.Catches)}";
}
