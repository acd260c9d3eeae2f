namespace RenvaRex.Core.Utilities.Menu;

/// <summary>
/// A menu to show: an optional title and its entries in order.
/// </summary>
public class MenuArgs
{
    public string Title { get; set; }

    public IList<MenuItem> Items { get; set; } = new List<MenuItem>();
}
