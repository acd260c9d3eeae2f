/*
 * Lists the brands of one profile entity and lets an editor change them. Prepare must run first:
 * it keeps the parameters and picks the brand service for the entity type, which every later load
 * and removal uses. Each load replaces the whole list at once and marks the end of data, so the
 * list never pages. A BrandMessage from anywhere, a refresh, or a successful removal each run the
 * same load again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Brands;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.ViewModels.Brands.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.InAppBrowser;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Brands
{
    /// <summary>
    /// The Brands tab of a profile (page or user): the entity's sponsors, partnerships and supported
    /// brands, one section each. With AllowEdit brands can be added (brand type, then search) and
    /// removed; changes made elsewhere arrive as BrandMessage and reload the list.
    /// </summary>
    public class EntityProfileBrandsViewModel : FAListViewModel, IMvxViewModel<EntityProfileBrandsViewModel.Parameters>
    {
        /// <summary>
        /// Fixes the order of the sections on screen; brands whose type is not in this array are
        /// never shown.
        /// </summary>
        private static readonly BrandType[] SectionOrder = { BrandType.Sponsors, BrandType.Partnerships, BrandType.Supported };

        private readonly IListItemBuilder _listItemBuilder;
        private readonly IBrandableEntityServiceFactory _brandableEntityServiceFactory;
        private readonly IContextMenu _contextMenu;
        private readonly MvxSubscriptionToken _brandMessageToken;

        private IBrandableEntityService _brandableEntityService;
        private Parameters _parameters;

        public EntityProfileBrandsViewModel(
            ICoreServices coreServices,
            IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
            IListItemBuilder listItemBuilder,
            IBrandableEntityServiceFactory brandableEntityServiceFactory,
            IContextMenu contextMenu)
            : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _listItemBuilder = listItemBuilder;
            _brandableEntityServiceFactory = brandableEntityServiceFactory;
            _contextMenu = contextMenu;

            AddBrandCommand = new FAMvxAsyncCommand(AddBrandAsync);
            // Any BrandMessage triggers a full reload without awaiting it; the subscription lasts
            // until the view is destroyed while finishing.
            _brandMessageToken = Messenger.SubscribeOnMainThread<BrandMessage>(_ => ReloadAsync().FireAndForget());
        }

        protected override string MessageIcon => "empty_sponsor";

        public bool AllowEdit => _parameters?.AllowEdit == true;

        public IMvxAsyncCommand AddBrandCommand { get; }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            // Dereferences the parameter, so it must not be null; the service is chosen here by
            // entity type and is used by every load and removal.
            _brandableEntityService = _brandableEntityServiceFactory.Create(parameter.EntityType);

            ViewNameForScreenTracking = parameter.ViewNameForScreenTracking;
            ShouldTrackScreenView = !string.IsNullOrEmpty(parameter.ViewNameForScreenTracking);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await ExecuteProtected(LoadDataAsync);
        }

        /// <summary>
        /// Refreshing runs the load directly, while ReloadAsync and Initialize go through
        /// ExecuteProtected.
        /// </summary>
        protected override Task RefreshAsync() => LoadDataAsync();

        protected override Task ReloadAsync() => ExecuteProtected(LoadDataAsync);

        /// <summary>
        /// Shows a placeholder, then the brands grouped by type in the fixed section order. An
        /// empty result shows a message (with the add row when editing is allowed).
        /// </summary>
        protected override async Task LoadDataAsync()
        {
            var token = _cancellationTokenSource.Token;
            // The placeholder replaces the old rows at once, so stale brands are not shown while
            // the request runs.
            await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, token);

            // A null result counts as no brands.
            var brands = await _brandableEntityService.GetBrandsAsync(_parameters.EntityId, null, token) ?? new List<BrandListItem>();
            // A cancelled load stops here, leaving the placeholder instead of writing rows.
            token.ThrowIfCancellationRequested();

            var items = new List<IFAItem>();
            // When editing is allowed, the add row always comes first, even above the empty
            // message.
            if (AllowEdit)
            {
                items.Add(new FAListCommandItem { Title = Strings.Brands_AddBrand, ActionCommand = AddBrandCommand });
            }

            if (!brands.Any())
            {
                items.Add(new FAListMessageItem { Title = "No brands yet.", Image = MessageIcon });
            }

            // Row ids run across all sections, not per section: two sponsors and one partnership
            // get 0, 1 and 2.
            int listItemId = 0;
            foreach (var brandType in SectionOrder)
            {
                // Within a section brands sort by Position; for example, sponsors at positions 3
                // and 1 are listed as 1, then 3.
                var section = brands.Where(b => b.BrandType == brandType).OrderBy(b => b.Position).ToList();
                if (!section.Any())
                {
                    continue;
                }

                // The header is the enum name in capitals, for example Partnerships becomes
                // PARTNERSHIPS; a type with no brands gets no header at all.
                items.Add(new FAListHeaderItem { Title = brandType.ToString().ToUpperInvariant() });
                items.AddRange(section.Select(b => (IFAItem)_listItemBuilder.BuildDataItem(b, AllowEdit, ShowBrandMenuAsync, ShowWebsiteAsync, listItemId++)));
            }

            // One request returns every brand, so the list is marked complete and never asks for
            // more.
            ReachedDataEnd = true;
            await Items.SwitchToAsync(items, token);
        }

        /// <summary>
        /// This method does not touch the list; new brands appear on the next load, such as one a
        /// BrandMessage triggers.
        /// </summary>
        private Task AddBrandAsync() =>
            NavigationService.Navigate<SelectBrandTypeViewModel, SelectBrandTypeViewModel.Parameters>(
                new SelectBrandTypeViewModel.Parameters
                {
                    EntityId = _parameters.EntityId,
                    EntityType = _parameters.EntityType,
                });

        /// <summary>
        /// Only shown on editable lists: offers removing the brand from the entity.
        /// </summary>
        private Task ShowBrandMenuAsync(BrandListItem brand)
        {
            // Checked again here because this callback is handed to the item builder for
            // non-editable lists too.
            if (!AllowEdit || brand == null)
            {
                return Task.CompletedTask;
            }

            _contextMenu.Show(new MenuArgs
            {
                Items = new List<MenuItem>
                {
                    new MenuItem
                    {
                        // Choosing Remove starts the removal without awaiting it; the method
                        // itself returns at once, before any choice is made.
                        Title = "Remove",
                        IsDestructive = true,
                        Action = () => ExecuteProtected(() => RemoveBrandAsync(brand)).FireAndForget(),
                    },
                },
            });
            return Task.CompletedTask;
        }

        private async Task RemoveBrandAsync(BrandListItem brand)
        {
            var removed = await _brandableEntityService.RemoveAsync(_parameters.EntityId, brand.Id, brand.BrandType, _cancellationTokenSource.Token);
            // The list reloads only when the service reports the removal; a false result leaves
            // the rows as they are.
            if (removed)
            {
                await LoadDataAsync();
            }
        }

        private Task ShowWebsiteAsync(BrandListItem brand)
        {
            // A missing, empty or blank URL opens nothing.
            if (string.IsNullOrWhiteSpace(brand?.WebsiteUrl))
            {
                return Task.CompletedTask;
            }

            return NavigationService.Navigate<InAppBrowserViewModel, InAppBrowserViewModel.Parameters>(
                new InAppBrowserViewModel.Parameters { Url = brand.WebsiteUrl });
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // The BrandMessage subscription is dropped only when the view is finishing; a destroy
            // that is not finishing keeps the subscription and its reloads.
            if (viewFinishing)
            {
                _brandMessageToken?.Dispose();
            }
        }

        public class Parameters
        {
            public string EntityId { get; set; }
            public EntityType EntityType { get; set; }
            public bool AllowEdit { get; set; }
            public string ViewNameForScreenTracking { get; set; }
        }
    }
}
