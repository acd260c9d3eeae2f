/*
 * Provides the shared base for list components that page entity summaries into an action list view
 * model and keep each item's follow state in step with follow changes made elsewhere. Initialize
 * must run first, because paging, item building and navigation all read the view model it stores,
 * and it also subscribes to follow-change messages on the main thread. GetPageAsync pulls one page
 * through the subclass's GetDataAsync, appends it to the running model list that lookups search,
 * and wraps only the new models in a DataPage. Dispose releases the message subscription.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.ActionList.Utils
{
    /// <summary>
    /// T is the summary model type; subclasses supply the entity type, data fetching, item
    /// building, selection and the empty message.
    /// </summary>
    public abstract class ActionListViewModelComponent<T> : IActionListViewModelComponent, IDisposable
    {
        protected readonly IListItemBuilder _listItemBuilder;
        protected readonly ICoreServices _coreServices;
        /// <summary>
        /// Held so Dispose can end the subscription; until then the messenger keeps delivering
        /// follow changes to this component.
        /// </summary>
        protected MvxSubscriptionToken _tokenActionMessage;

        protected ActionListViewModel _viewModel;
        /// <summary>
        /// Every model fetched so far across pages, in fetch order; null until the first page
        /// arrives, and searched by Id for selection and lookups.
        /// </summary>
        protected IList<T> _modelList;
        protected abstract EntityType EntityType { get; }
        public virtual string ViewName { get; } = "";

        protected ActionListViewModelComponent(IListItemBuilder listItemBuilder, ICoreServices coreServices)
        {
            _listItemBuilder = listItemBuilder;
            _coreServices = coreServices;
        }

        protected virtual void SubcribeToExternalActionExecuted()
        {
            _tokenActionMessage = _coreServices.Messenger
                .SubscribeOnMainThread<EntityFollowChangeMessage>(OnEntityFollowChangeMessage);
        }

        private void OnEntityFollowChangeMessage(EntityFollowChangeMessage message)
        {
            try
            {
                // Only FAListDataItem entries can match; a null Items list or no matching id
                // leaves nothing to update.
                var item = _viewModel.Items?.FirstOrDefault(f => (f as FAListDataItem)?.Id == message.Id);

                if (item is FAListDataItem dItem)
                {
                    // A followed entity shows its action as done and disabled; an unfollow
                    // re-enables it.
                    dItem.Action.IsActionExecuted = message.IsFollowing;
                    dItem.Action.IsActionEnabled = !message.IsFollowing;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed so a bad message cannot break the messenger
                // callback.
                _coreServices.Log.Exception(e);
            }
        }

        public async Task<IDataPage> GetPageAsync(string paginationToken, CancellationToken cancellationToken)
        {
            var result =
                await GetDataAsync(_viewModel.EntityId, paginationToken, cancellationToken);

            var models = result.Item1;

            var newPage = result.Item2;

            // The first page creates the list as a copy; later pages append, so two pages of 20
            // leave 40 models here.
            if (_modelList is null)
            {
                _modelList = models.ToList();
            }
            else
            {
                _modelList.AddRange(models);
            }

            // The page carries only the newly fetched models plus the token for the next request,
            // so items are built for this page alone.
            var page = new DataPage<T>(models, newPage, _isFirst);

            // Only the first page this instance returns is flagged IsFirst.
            _isFirst = false;

            return page;
        }

        public void Initialize(ActionListViewModel viewModel)
        {
            _viewModel = viewModel;

            SubcribeToExternalActionExecuted();
        }

        public virtual async Task ItemActionExecutedAsync(FAListDataItem item)
        {
            await _coreServices.FollowHelper.ToggleFollowAsync(item, EntityType, false);
        }

        public virtual FAListHeaderItem GetHeader()
        {
            return null;
        }

        public abstract IList<IFAItem> BuildListItemsFromPage(IDataPage page);

        public abstract Task ItemSelectedAsync(string id);

        /// <summary>
        /// These base versions throw; a subclass that supports single-item lookup and rebuilding
        /// overrides all three.
        /// </summary>
        public virtual object GetModelById(string id)
        {
            throw new NotImplementedException();
        }

        public virtual IFAItem BuildItemFromModel(object model)
        {
            throw new NotImplementedException();
        }

        public virtual void UpdateItemFromModel(IFAItem item, object model)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public abstract void ShowEmptyMessage();

        /// <summary>
        /// Only the subscription token is released, and only on the disposing path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _tokenActionMessage?.Dispose();
            }
        }

        protected abstract Task<(IList<T>, string)> GetDataAsync(string entityId, string paginationToken,
            CancellationToken cancellationToken);

        protected bool _isFirst = true;
    }

    public class DataPage<T> : IDataPage
    {
        public DataPage(IList<T> data, string paginationToken, bool isFirst)
        {
            PaginationToken = paginationToken;
            ConcreteData = data;
            IsFirst = isFirst;
        }

        public string PaginationToken { get; }
        public System.Collections.IEnumerable Data { get => ConcreteData; }
        public IList<T> ConcreteData { get; }
        /// <summary>
        /// Empty only when data exists with no elements: a null ConcreteData gives null == false,
        /// which is false, so IsEmpty is false.
        /// </summary>
        public bool IsEmpty => ConcreteData?.Any() == false;
        public bool IsFirst { get; }
    }
}
