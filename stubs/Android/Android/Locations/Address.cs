// Stand-in for Mono.Android (no Android workload here): Android.Locations.Address.
namespace Android.Locations;

public class Address : Java.Lang.Object
{
    public string FeatureName { get; set; }

    public string SubThoroughfare { get; set; }

    public string Thoroughfare { get; set; }

    public string SubLocality { get; set; }

    public string Locality { get; set; }

    public string AdminArea { get; set; }

    public string CountryName { get; set; }

    public string PostalCode { get; set; }
}
