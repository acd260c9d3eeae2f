namespace RenvaRex.Core.Utilities.Announcements;

/// <summary>
/// Shows the in-app messages the server has for the user.
/// </summary>
public interface IInAppMessageManager
{
    /// <summary>
    /// Reports an action the user just performed (such as "CREATE_CATCH"), so messages triggered by
    /// it can be shown.
    /// </summary>
    Task ActionPerformed(string action);
}
