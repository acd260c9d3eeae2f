/*
 * A cell holding an IAdConnectedItem that can be cleared.
 */
namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IAdCell
    {
        IAdConnectedItem AdItem { get; }
        void Clear();
    }
}
