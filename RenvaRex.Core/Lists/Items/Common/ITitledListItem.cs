/*
 * List item that exposes a read-only, plain-string title.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    public interface ITitledListItem : IListItem
    {
        public string Title { get; }
    }
}
