/*
 * Ambassador levels with explicit values from 1 to 3.
 */
namespace RenvaRex.Core.Models.Angler
{
    public enum AmbassadorLevel
    {
        Contributor = 1,

        Evangelist = 2,

        ProStaff = 3
    }
}
