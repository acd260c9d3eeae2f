/*
 * Lets a view holder set its info icon from an image resource id.
 */
namespace RenvaRex.Droid.Lists.ViewHolders.Common
{
    public interface IInfoItemViewHolder
    {
        void SetInfoIcon(int imageResource);
    }
}
