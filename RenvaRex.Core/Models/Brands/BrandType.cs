/*
 * Brand categories with explicit values from 1 to 4; no member has the value 0.
 */
namespace RenvaRex.Core.Models.Brands
{
    public enum BrandType
    {
        Sponsors = 1,

        Partnerships = 2,

        Supported = 3,

        Gear = 4,
    }
}
