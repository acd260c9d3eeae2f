using RenvaRex.Core.Models.FAPages;

namespace RenvaRex.Core.ViewModels.FAPages.Utils
{
    /// <summary>
    /// Builds and refreshes page list rows.
    /// </summary>
    public interface IFAPageListItemBuilder : IItemBuilder<FAPageListItem, IReadonlyFAPage>
    {
    }
}
