/*
 * Account sources; Facebook takes 2 implicitly, and Contacts jumps to 1000.
 */
namespace RenvaRex.Core.Models.Angler
{
    public enum Provider
    {
        RenvaRex = 1,

        Facebook,

        Contacts = 1000
    }
}
