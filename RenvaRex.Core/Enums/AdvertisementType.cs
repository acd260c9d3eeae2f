/*
 * Both values are implicit: Internal is 0, which is also the enum's default, and External is 1.
 */
namespace RenvaRex.Core.Enums
{
    public enum AdvertisementType
    {

        Internal,

        External

    }
}
