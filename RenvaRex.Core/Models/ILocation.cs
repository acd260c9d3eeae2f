/*
 * Model with location info and an optional distance stored as a float.
 */
namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Models.Common;

    public interface ILocation
    {
        LocationInfo LocationInfo { get; set; }
        float? Distance { get; set; }
    }
}
