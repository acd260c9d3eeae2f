/*
 * Gives two FreType values, FreA and FreB, for the sign-up models.
 */
namespace RenvaRex.Core.Models.SignUp;

public enum FreType
{
    FreA,
    FreB,
}
