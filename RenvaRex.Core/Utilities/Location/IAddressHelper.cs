/*
 * Formats an address as plain text, either from seven separate parts or from an IAddress. Also
 * builds an Address from eight name and place components, which come in a different order from the
 * text overload.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;

namespace RenvaRex.Core.Utilities.Location
{
    public interface IAddressHelper
    {
        string ToPlainText(string address1, string address2, string zipCode, string city, string area, string state, string country);
        string ToPlainText(IAddress address);
        Address CreateAddress(string name, string subThoroughfare, string thoroughfare, string subLocality, string locality, string administrativeArea, string country, string postalCode);
    }
}
