/*
 * A list item that exposes an ItemSelectedCommand as an ICommand.
 */
using System.Windows.Input;

namespace RenvaRex.Core.Utilities.Lists.Items.Common
{
    public interface IItemSelectedCommandListItem
    {
        ICommand ItemSelectedCommand { get; }
    }
}
