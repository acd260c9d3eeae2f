// Stand-in for Mono.Android (no Android workload here): Android.Locations.Location, a position fix; distances are great-circle distances on the mean Earth sphere.
namespace Android.Locations;

public class Location : Java.Lang.Object
{
    const double EarthRadiusMeters = 6371008.8;

    public Location(string provider)
    {
        Provider = provider;
    }

    public string Provider { get; }

    public double Latitude { get; set; }

    public double Longitude { get; set; }

    public float Accuracy { get; set; }

    public long Time { get; set; }

    /// <summary>Meters per second; a fix without a speed has none.</summary>
    public float Speed { get; set; }

    public bool HasSpeed { get; set; }

    public float DistanceTo(Location dest) => (float)Distance(Latitude, Longitude, dest.Latitude, dest.Longitude);

    /// <summary>Puts the distance in meters in results[0].</summary>
    public static void DistanceBetween(double startLatitude, double startLongitude, double endLatitude, double endLongitude, float[] results)
    {
        results[0] = (float)Distance(startLatitude, startLongitude, endLatitude, endLongitude);
    }

    static double Distance(double lat1, double lon1, double lat2, double lon2)
    {
        double Rad(double degrees) => degrees * Math.PI / 180;
        var dLat = Rad(lat2 - lat1);
        var dLon = Rad(lon2 - lon1);
        var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
        return 2 * EarthRadiusMeters * Math.Asin(Math.Min(1, Math.Sqrt(a)));
    }
}
