/*
 * Gives two FreStyle values, Freshwater and Saltwater, for the sign-up models.
 */
namespace RenvaRex.Core.Models.SignUp;

public enum FreStyle
{
    Freshwater,
    Saltwater,
}
