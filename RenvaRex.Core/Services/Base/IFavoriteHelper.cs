/*
 * Declares the favourite workflow as steps that can also be called on their own: the confirmation
 * prompt, a full toggle for either kind of favouritable, the server-side change alone and the
 * success notice.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities.Location;

namespace RenvaRex.Core.Services.Base
{
    /// <summary>
    /// Adds and removes favourites, asking for confirmation and telling the user the outcome.
    /// </summary>
    public interface IFavoriteHelper
    {
        Task<bool> ConfirmSetFavoriteChange(bool isFavorite, EntityType type);

        Task<bool> ToggleFavoriteAsync(IFavoritableModel favoritable, CancellationToken cancellationToken);

        /// <summary>
        /// doBeforeDisplayError, when given, receives the ApiServiceException before the error is
        /// shown.
        /// </summary>
        Task<bool> ToggleFavoriteAsync(IFavoriteEntity favoritable, IFavoriteOwner owner, CancellationToken cancellationToken, Func<ApiServiceException, Task> doBeforeDisplayError = null);

        Task<bool> ApplyFavoriteOnServerSide(bool newState, IFavoriteEntity favoritable, CancellationToken cancellationToken);

        void PublishSuccessMessage(bool newState, IFavoriteEntity favoritable);
    }
}
