namespace RenvaRex.Core.Lists.Items.Common
{
    /// <summary>
    /// A row that shows an accessory image at its end (the view picks the image).
    /// </summary>
    public interface IAccesoryImageListItem : IListItem
    {
    }
}
