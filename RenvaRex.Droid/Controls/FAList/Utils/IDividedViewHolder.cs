namespace RenvaRex.Droid.Controls.FAList.Utils
{
    /// <summary>
    /// Marks a list row that FAListDividerItemDecoration draws a divider under.
    /// </summary>
    public interface IDividedViewHolder
    {
    }
}
