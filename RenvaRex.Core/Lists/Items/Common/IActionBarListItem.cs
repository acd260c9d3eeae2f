namespace RenvaRex.Core.Lists.Items.Common
{
    using System.Windows.Input;

    /// <summary>
    /// The filter and sort bar shown as a row at the top of a list.
    /// </summary>
    public interface IActionBarListItem : IListItem
    {
        bool ShowFilters { get; }

        bool ShowSort { get; }

        bool HasFiltersApplied { get; }

        ICommand ChangeFiltersCommand { get; }

        ICommand ChangeListOrderCommand { get; }
    }
}
