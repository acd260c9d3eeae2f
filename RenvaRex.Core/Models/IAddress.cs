/*
 * Postal address with two text lines, city and zip code, plus country and state as id, description
 * and abbreviation, and area as id and description.
 */
namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Models.Common;

    public interface IAddress
    {
        string AddressLine1 { get; set; }
        string AddressLine2 { get; set; }
        IdDescriptionWithAbbreviation<long> Country { get; set; }
        IdDescriptionWithAbbreviation<long> State { get; set; }
        IdDescription<long> Area { get; set; }
        string CityName { get; set; }
        string ZipCode { get; set; }
    }
}
