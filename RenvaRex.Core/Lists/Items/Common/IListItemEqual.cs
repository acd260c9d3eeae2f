namespace RenvaRex.Core.Lists.Items.Common
{
    /// <summary>
    /// A row whose Equals and GetHashCode compare its shown content, so a matched row whose content
    /// changed is reported as updated.
    /// </summary>
    public interface IListItemEqual
    {
    }
}
