/*
 * Carries a postal address as separate strings with no checks on them, so any part may be null or
 * empty.
 */
namespace RenvaRex.Core.Models.Locations;

/// <summary>
/// A reverse-geocoded postal address.
/// </summary>
public class Address
{
    public string PlaceName { get; set; }
    public string Address1 { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string Country { get; set; }
    public string ZipCode { get; set; }
}
