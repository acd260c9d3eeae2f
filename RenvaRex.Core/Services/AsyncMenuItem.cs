namespace RenvaRex.Core.Services;

/// <summary>
/// One entry of a context menu whose action is awaited by the caller after the menu closes.
/// </summary>
public class AsyncMenuItem
{
    public string Title { get; set; }

    public Func<Task> AsyncAction { get; set; }

    /// <summary>
    /// Shown in the destructive style (remove, delete).
    /// </summary>
    public bool IsDestructive { get; set; }

    /// <summary>
    /// The entry that just closes the menu.
    /// </summary>
    public bool IsCancel { get; set; }

    public static AsyncMenuItem From(string title, Func<Task> asyncAction, bool isDestructive = false, bool isCancel = false) =>
        new AsyncMenuItem
        {
            Title = title,
            AsyncAction = asyncAction,
            IsDestructive = isDestructive,
            IsCancel = isCancel,
        };
}
