/*
 * Access kind of a body of water, with Unspecified as the default value 0.
 */
namespace RenvaRex.Core.Models.BodyOfWater
{
    public enum AccessType
    {
        Unspecified,

        Public,

        Private,
    }
}
