namespace RenvaRex.Core.Services.Util;

/// <summary>
/// Sends the user out of the signed-in part of the app.
/// </summary>
public interface IRedirectService
{
    void RedirectToLogOut();
}
