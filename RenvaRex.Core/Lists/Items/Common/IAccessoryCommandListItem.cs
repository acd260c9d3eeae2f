/*
 * List item whose accessory image carries a command to run.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    using System.Windows.Input;    
 
    public interface IAccessoryCommandListItem : IAccesoryImageListItem, IListItem
    {
        ICommand AccessoryCommand { get; }
    }
}
