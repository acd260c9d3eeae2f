/*
 * List item that can be switched into a disabled state.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    public interface IDisabledListItem : IListItem
    {
        bool IsDisabled { get; set; }
    }
}
