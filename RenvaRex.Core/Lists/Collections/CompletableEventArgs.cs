namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// Event arguments that let a listener hold the raiser back: the raiser awaits <see cref="Task"/>
/// before it goes on. A listener that needs time sets Task to its own work.
/// </summary>
public class CompletableEventArgs : EventArgs
{
    /// <summary>
    /// Already complete unless a listener replaces it.
    /// </summary>
    public Task Task { get; set; } = Task.CompletedTask;
}
