/*
 * Content ratings for Giphy requests; None has value 0, so an unset Rating reads as None.
 */
namespace RenvaRex.Core.Services.Imaging.Giphy;

public enum Rating
{
    None,
    Y,
    G,
    Pg,
    Pg13,
    R
}
