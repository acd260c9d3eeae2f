/*
 * Exposes a read-only data context object for types that carry one.
 */
namespace RenvaRex.Droid.Controls.FAList.ViewHolders
{
    public interface IDataContextOwner
    {
        object DataContext { get; }
    }
}
