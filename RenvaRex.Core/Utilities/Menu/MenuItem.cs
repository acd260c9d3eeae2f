namespace RenvaRex.Core.Utilities.Menu;

/// <summary>
/// One entry of a context or options menu; Action runs when it is tapped.
/// </summary>
public class MenuItem
{
    public string Id { get; set; }

    public string Title { get; set; }

    public Action Action { get; set; }

    /// <summary>
    /// Shown in the destructive style (delete, report, block).
    /// </summary>
    public bool IsDestructive { get; set; }
}
