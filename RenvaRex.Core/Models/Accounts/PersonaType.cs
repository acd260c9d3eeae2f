/*
 * Persona kinds are numbered from 1, so no member has the value 0.
 */
namespace RenvaRex.Core.Models.Accounts
{
    public enum PersonaType
    {
        Community = 1, 

        Guidance, 

        Utility, 

        General
    }
}
