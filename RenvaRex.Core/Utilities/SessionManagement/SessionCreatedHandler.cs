namespace RenvaRex.Core.Utilities.SessionManagement;

/// <summary>
/// A handler run when a session is created; handlers run in increasing Priority.
/// </summary>
public record SessionCreatedHandler(Action<Session> Handler, int Priority);
