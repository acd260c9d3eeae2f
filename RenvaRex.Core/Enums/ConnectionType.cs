/*
 * Values are implicit, 0 to 3, so None is also the enum's default value.
 */
namespace RenvaRex.Core.Enums
{
    public enum ConnectionType
    {
        None,
        Mobile,
        Wifi,
        Other
    }
}
