/*
 * Location permission states; NotDeterminated has value 0, so an unset status reads as
 * NotDeterminated.
 */
namespace RenvaRex.Core.Services.Locations;

public enum AuthorizationStatus
{
    NotDeterminated,
    Denied,
    Authorized
}
