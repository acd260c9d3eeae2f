/*
 * Toggles a favorite on an entity with an optimistic update. It confirms any removal, flips the
 * local state through an owner and calls the favorites service. On success it updates app
 * discoverability indexing and publishes a FavoriteMessage. Any failure, whether thrown or a
 * result without a value, restores the original state in the finally block and shows an alert.
 * IFavoriteEntity supplies the id, type and current flag plus a default conversion to
 * FavoriteModel, and FavoritableOwner lets a plain model act as its own owner.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Post;
using RenvaRex.Core.ViewModels.Locations.Utils;

namespace RenvaRex.Core.Utilities.Location;

public interface IFavoriteEntity : IIsFavoriteEntity, IIdentifiableEntityType
{
    /// <summary>
    /// Name is filled only for entities that also implement INamedEntity; otherwise it is null.
    /// </summary>
    FavoriteModel ToFavoriteModel()
        => new FavoriteModel() 
        {
            Id = Id,
            Name = (this as INamedEntity)?.Name,
            Type = Type
        };
}

public class FavoriteHelper : IFavoriteHelper
{
    private readonly ILog _log;
    private readonly IUserInteraction _userInteraction;
    private readonly IFAMvxMessenger _messenger;
    private readonly IPreferences _preferences;
    private readonly IFavoritesService _favoritesService;
    private readonly IAppDiscoverability _appDiscoverability;
           
    public FavoriteHelper(ILog Log, IUserInteraction userInteraction, IFAMvxMessenger messenger, IPreferences preferences, IFavoritesService favoritesService, IAppDiscoverability appDiscoverability)
    {
        _log = Log;
        _userInteraction = userInteraction;
        _messenger = messenger;
        _preferences = preferences;
        _favoritesService = favoritesService;
        _appDiscoverability = appDiscoverability;
    }
    public async Task<bool> ConfirmSetFavoriteChange(bool isFavorite, EntityType type)
    {
        // Only removals ask for confirmation, so adding returns true with no prompt. Cancelling
        // the dialog returns false before any state changes.
        if (!isFavorite
            && !await _userInteraction.ShowConfirmCancelAsync(string.Format(Strings.AreYouSureYouWantToRemoveThisFromFavorites, type.Singularize()),
                                                              Strings.Yes, Strings.Cancel,
                                                              type.GetNoEntitiesPlaceholder(), Strings.FavoriteRemove))
            return false;
        return true;
    }
   

    public async Task<bool> ToggleFavoriteAsync(IFavoritableModel favoritable, CancellationToken cancellationToken)
        => await ToggleFavoriteAsync(favoritable, new FavoritableOwner(favoritable), cancellationToken);
    
    
    public async Task<bool> ToggleFavoriteAsync(
        IFavoriteEntity favoritable, IFavoriteOwner owner,
        CancellationToken cancellationToken,
        Func<ApiServiceException, Task> doBeforeDisplayError = null)
    {

        // Passes the target state, so a currently favorited entity triggers the removal prompt.
        if (!await ConfirmSetFavoriteChange(!favoritable.IsFavorite, favoritable.Type))
            return false;


        var worked = false;
        // Captured before SetFavorite, because the owner may change the same IsFavorite flag this
        // reads.
        var originalState = favoritable.IsFavorite;
        var newState = !originalState;

        // The alert is shown before the server answers. A later failure shows another alert and
        // reverts the state.
        if (newState)
            _userInteraction.LowPriorityAlert(Strings.AddedToFavorites, AlertLength.Long, false);
        else
            _userInteraction.LowPriorityAlert(Strings.RemovedFromFavorites, AlertLength.Long, false);


        try
        {
            // The state flips locally first. The finally block undoes it unless the server call
            // succeeded.
            owner.SetFavorite(newState);

            worked = await ApplyFavoriteOnServerSide(newState, favoritable, cancellationToken);

            if (worked)
            {
                if (newState)
                {
                    // Exceptions from indexing or publishing land in the catch blocks, but worked
                    // is already true, so the new state is kept.
                    await _appDiscoverability.Index(favoritable);
                }
                else
                {
                    await _appDiscoverability.DeleteIndex(favoritable.Id, favoritable.Type, true);
                }
                PublishSuccessMessage(newState, favoritable);
            }

        }
        catch (NoNetworkConnectionException)
        {
            _userInteraction.LowPriorityAlert(Strings.NoNetworkMessage, AlertLength.Long, false);
        }
        catch (ApiServiceException apiEx)
        {
          
            _log.Exception(apiEx);
            
            if (doBeforeDisplayError != null)
                await doBeforeDisplayError(apiEx);
                
            // For these two codes the translated error is shown as a blocking alert. A Delete
            // PostMessage carrying an empty post built from the id is then published, so listeners
            // can drop the entity.
            if (apiEx.ErrorCode == "P-002" || apiEx.ErrorCode == "P-001")
            {
                var error = new ErrorCodeManager()
                    .SetEntityType(favoritable.Type)
                    .ShowApiExceptionErrorMessageAsDefaultMessage()
                    .Translate(apiEx);

                await _userInteraction.ShowBootAsync(new AlertSettings
                {
                    Title = error.Title,
                    Message = error.Message,
                    Mode = BootAlertMode.Alert
                });

                _messenger.Publish(new PostMessage(this, PostMessage.Action.Delete, favoritable.Type.CreateEmptyPostFromId(favoritable.Id)));
            }
            else
            {
                _userInteraction.LowPriorityAlert(String.Format(Strings.ThereWasAnUnexpectedErrorRemovingThisXFromFavorites, favoritable.Type.Singularize(true)), AlertLength.Long, false);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
             _userInteraction.LowPriorityAlert(String.Format(Strings.ThereWasAProblemChangingTheFavoriteStatusOfThisXTryAgain, favoritable.Type.Singularize(true)), AlertLength.Long, false);
        }
        finally
        {
            if (!worked)
                owner.SetFavorite(originalState);
        }

        return worked;
    }

    public async Task<bool> ApplyFavoriteOnServerSide(bool newState, IFavoriteEntity favoritable, CancellationToken cancellationToken)
    {
        // Access point subtypes and underwater structure subtypes are sent as their parent type.
        // Other types pass through unchanged.
        var favoriteType = (favoritable.Type.IsAccessPoint()) 
            ? EntityType.AccessPoint 
            : (favoritable.Type.IsUnderwaterStructure() 
                ? EntityType.UnderwaterStructure 
                : favoritable.Type);

        var result = newState 
            ? await _favoritesService.FavoriteAsync(favoritable.Id, favoriteType, cancellationToken) 
            : await _favoritesService.RemoveFavoriteAsync(favoritable.Id, favoriteType, cancellationToken);
            
        // Success means the service returned a value. A null result counts as failure and makes
        // ToggleFavoriteAsync revert.
        return result.HasValue;
    }

    public void PublishSuccessMessage(bool newState, IFavoriteEntity favoritable)
    {
        var messageType = newState ? FavoriteMessageAction.Added : FavoriteMessageAction.Removed;
        _messenger.Publish(new FavoriteMessage(favoritable, favoritable.ToFavoriteModel(), messageType));
    }

    private class FavoritableOwner : IFavoriteOwner
    {
        /// <summary>
        /// The model is its own owner, so setting the favorite writes straight to its IsFavorite.
        /// </summary>
        private IFavoritableModel _favoritable;
        public FavoritableOwner(IFavoritableModel favoritable)
        {
            _favoritable = favoritable;
        }

        public void SetFavorite(bool newStatus)
        {
            _favoritable.IsFavorite = newStatus;
        }

    }

}
