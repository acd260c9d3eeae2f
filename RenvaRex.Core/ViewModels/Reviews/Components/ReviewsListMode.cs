/*
 * The two display modes for a reviews list: a short list or the full list.
 */
namespace RenvaRex.Core.ViewModels.Reviews.Components
{
    public enum ReviewsListMode
    {
        ShortList,
        FullList
    }
}
