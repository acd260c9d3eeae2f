/*
 * PublicOnly is 0 and PrivateOnly is 1, so an unset value is PublicOnly.
 */
namespace RenvaRex.Core.Enums
{
    public enum WaterAccess
    {
        PublicOnly,
        PrivateOnly
    }
}
