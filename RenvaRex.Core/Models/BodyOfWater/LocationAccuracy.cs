/*
 * Accuracy levels running from Unknown at 0 through Low, Medium and High.
 */
namespace RenvaRex.Core.Models.BodyOfWater
{
    public enum LocationAccuracy
    {
        Unknown,

        Low,

        Medium,

        High,
    }
}
