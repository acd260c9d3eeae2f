namespace RenvaRex.Core.Models.Galleries
{
    /// <summary>
    /// A gallery post that can be grouped into sections.
    /// </summary>
    public interface ISortableModel
    {
    }
}
