/*
 * Gives the inline display kinds: message, error or no internet.
 */
namespace RenvaRex.Core.Services;

public enum BootInlineMode
{
    Message,
    Error,
    NoInternet
}
