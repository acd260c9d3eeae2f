/*
 * NotRequested has value 0 and is the default argument of AuthorizeIfNeededAsync; Everytime is the
 * only other choice.
 */
namespace RenvaRex.Core.Services.Locations;

public enum RequestAuthorization
{
    NotRequested,
    Everytime
}
