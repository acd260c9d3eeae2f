/*
 * Gives two alert durations: Short or Long.
 */
namespace RenvaRex.Core.Services
{
    public enum AlertLength
    {
        Short,
        Long
    }
}
