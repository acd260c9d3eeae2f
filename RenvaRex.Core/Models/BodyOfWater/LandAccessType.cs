/*
 * Land access kind, with Unspecified as the default value 0, followed by Public and Private.
 */
namespace RenvaRex.Core.Models.BodyOfWater
{
    public enum LandAccessType
    {
        Unspecified,

        Public,

        Private,
    }
}
