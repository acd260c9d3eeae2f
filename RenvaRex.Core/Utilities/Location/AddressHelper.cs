/*
 * Formats and builds postal addresses. The IAddress overload passes each part to the string
 * overload, using descriptions for area and state and the abbreviation for country. CreateAddress
 * maps place fields such as thoroughfare and locality onto an Address.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;

namespace RenvaRex.Core.Utilities.Location;

public class AddressHelper : IAddressHelper
{
    /// <summary>
    /// A null address or null parts give null strings, which are skipped, so a null address yields
    /// an empty string.
    /// </summary>
    public string ToPlainText(IAddress address)
        => ToPlainText(
            address?.AddressLine1,
            address?.AddressLine2,
            address?.ZipCode,
            address?.CityName,
            address?.Area?.Description,
            address?.State?.Description,
            address?.Country?.Abbreviation);

    public string ToPlainText(
        string address1,
        string? address2,
        string zipCode,
        string city,
        string? area,
        string? state,
        string? country)
    {
        var plainText = "";
        var seperator = "";

        // Parts are appended in the order address1, address2, city, area, state, zip, country, and
        // empty parts are skipped. For example, "1 Main St", "Apt 2", city "Springfield", state
        // "IL", zip "10001" and country "US" give "1 Main St Apt 2, Springfield, IL, 10001, US".
        if (!string.IsNullOrEmpty(address1))
        {
            plainText = address1;
            seperator = ", ";
        }

        if (!string.IsNullOrEmpty(address2))
        {
            // Line two is joined with a space, not a comma.
            plainText += ' ' + address2;
            seperator = ", ";
        }

        if (!string.IsNullOrEmpty(city))
        {
            plainText += seperator + city;
            seperator = ", ";
        }

        if (!string.IsNullOrEmpty(area))
        {
            plainText += seperator + area;
            seperator = ", ";
        }

        if (!string.IsNullOrEmpty(state))
        {
            plainText += seperator + state;
            seperator = ", ";
        }

        if (!string.IsNullOrEmpty(zipCode))
        {
            plainText += seperator + zipCode;
            seperator = ", ";
        }

        if (!string.IsNullOrEmpty(country))
        {
            plainText += seperator + country;
            seperator = ", ";
        }
        return plainText;
    }

    public Address CreateAddress(string name, string subThoroughfare, string thoroughfare, string subLocality, string locality, string administrativeArea, string country, string postalCode)
    {
        // The space is added only when there is a street number, so an empty number and "Main St"
        // give "Main St".
        var addressLine1Separator = string.IsNullOrWhiteSpace(subThoroughfare) ? "" : " ";
        return new Address
        {
            PlaceName = name != postalCode && name != subThoroughfare ? name : "",
            Address1 = $"{subThoroughfare}{addressLine1Separator}{thoroughfare}",
            City = subLocality ?? locality,
            State = administrativeArea,
            Country = country,
            ZipCode = postalCode
        };
    }
}
