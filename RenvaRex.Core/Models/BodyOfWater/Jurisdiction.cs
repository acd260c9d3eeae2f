/*
 * Only the values 0, 4 and 5 are defined; other numbers have no name.
 */
namespace RenvaRex.Core.Models.BodyOfWater
{
    public enum Jurisdiction
    {
        Unknown = 0,
        
        State = 4,

        Federal = 5,
    }
}
