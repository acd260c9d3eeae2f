/*
 * Checks LocationConverter in both directions: GetString renders a latitude and longitude in the
 * chosen unit, and Parse reads typed text back into a coordinate, or into null when the text is
 * not one. Several typed cases are written in the shown formats, so the two directions are checked
 * against each other.
 */
using System.Globalization;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Tests.Core;

/// <summary>
/// Coordinates shown in the user's coordinate format and coordinates typed into the search box
/// (Utilities/LocationConverter).
/// </summary>
public class CoordinateFormattingTests
{
    private readonly LocationConverter _converter = new();

    /// <summary>
    /// Minutes and seconds come from the fraction: 0.51° × 60 = 30.6′, and 0.6′ × 60 = 36.0″. A
    /// negative longitude shows as W and a negative latitude as S. The 45.999999 and -33.999999
    /// cases expect rounding to carry up into the next whole degree, so 59.99994′ shows as 46°
    /// 0.000′ rather than as 60 minutes.
    /// </summary>
    [Theory]
    [InlineData(CoordinateUnit.DD, 40.51, -93.2, "40.51000° N, 93.20000° W")]
    [InlineData(CoordinateUnit.DDM, 40.51, -93.2, "40° 30.600' N, 93° 12.000' W")]
    [InlineData(CoordinateUnit.DMS, 40.51, -93.2, "40° 30' 36.0\" N, 93° 12' 0.0\" W")]
    [InlineData(CoordinateUnit.DDM, 45.999999, 7.5, "46° 0.000' N, 7° 30.000' E")]
    [InlineData(CoordinateUnit.DMS, -33.999999, 151.2, "34° 0' 0.0\" S, 151° 12' 0.0\" E")]
    public void Coordinate_is_shown_in_the_users_format(CoordinateUnit unit, double latitude, double longitude, string shown)
    {
        Assert.Equal(shown, _converter.GetString(unit, latitude, longitude));
    }

    /// <summary>
    /// Hemisphere letters decide which number is which in any order, so "93.2 W, 45.1 N" still
    /// gives latitude 45.1. 6.000′ is 0.1°. Plain text gives null, and so does "95, 10", whose
    /// first number lies outside the ±90 a latitude can take.
    /// </summary>
    [Theory]
    [InlineData("45.1, -93.2", "45.1,-93.2")]
    [InlineData("45.1 N 93.2 W", "45.1,-93.2")]
    [InlineData("93.2 W, 45.1 N", "45.1,-93.2")]
    [InlineData("45° 6.000' N, 93° 12.000' W", "45.1,-93.2")]
    [InlineData("40° 30' 36.0\" N, 93° 12' 0.0\" W", "40.51,-93.2")]
    [InlineData("big bass lake", null)]
    [InlineData("95, 10", null)]
    public void Typed_coordinate_is_read_in_any_format_the_app_shows(string typed, string expected)
    {
        var coordinate = _converter.Parse(typed);

        if (expected == null)
        {
            Assert.Null(coordinate);
            return;
        }
        // The expected pair is written as "lat,lon" and parsed with the invariant culture, so the
        // decimal point reads the same under any machine locale.
        var parts = expected.Split(',').Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
        Assert.NotNull(coordinate);
        // Precision 6 rounds both values to six decimal places before comparing, which absorbs the
        // error from dividing minutes and seconds.
        Assert.Equal(parts[0], coordinate.Latitude, 6);
        Assert.Equal(parts[1], coordinate.Longitude, 6);
    }
}
