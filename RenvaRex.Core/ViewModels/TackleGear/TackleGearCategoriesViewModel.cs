/*
 * A view model that lists tackle gear categories under section headers, used either to pick one
 * category or to begin building a product. Initialize creates a search mediator from the factory,
 * sets a filter on its delayed search arguments, hands it to the message component and then loads
 * data. DefaultFlowAsync empties Items and fills FixedCategories with the grouped category rows.
 * Selecting a data row either closes the view with a Result holding that category when IsPicker is
 * set, or navigates to the manufacturer step with a product builder seeded with the category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Search;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    public class TackleGearCategoriesViewModel: FAListViewModel, ITackleGearSearchableViewModel, IMvxViewModel<Parameters, TackleGearCategoriesViewModel.Result>
    {
        private MvxObservableCollection<IFAItem>? _fixedCategories;
        private ISearchMediator _searchMediator;
        private readonly ISearchMediatorFactory _searchMediatorFactory;

        private readonly ITackleGearProductSearchViewModelComponent _tackleGearSearchComponent;
        private readonly ITackleGearListItemBuilder _listItemBuilder;

        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public ISearchMediator? SearchMediator
        {
            get => _searchMediator;
            set
            {
                SetProperty(ref _searchMediator, value);
                // TackleSearchMediator is derived from SearchMediator by a cast, so its change
                // notification must be raised each time the mediator is replaced.
                RaisePropertyChanged(() => TackleSearchMediator);
            }
        }

        /// <summary>
        /// Null when no mediator is set or when the mediator does not implement the tackle-specific
        /// interface.
        /// </summary>
        public ITackleGearSearchMediator? TackleSearchMediator => SearchMediator as ITackleGearSearchMediator;

        public MvxObservableCollection<IFAItem>? FixedCategories
        {
            get => _fixedCategories;
            set => SetProperty(ref _fixedCategories, value);
        }
        
        /// <summary>
        /// Each read creates a new tag through CreateAll.
        /// </summary>
        public TackleGearCategoryTag CategoryTag => TackleGearCategoryTag.CreateAll();

        public TackleGearCategoriesViewModel(
            ICoreServices coreServices, 
            IMvxHelper mvxHelper, 
            ISearchMediatorFactory searchMediatorFactory,
            IMessageViewModelComponent messageViewModelComponent,
            ITackleGearProductSearchViewModelComponent tackleGearSearchComponent,
            ITackleGearListItemBuilder listItemBuilder,
            IImpressionTrackerViewModelComponent? impressionTrackerViewModelComponent) 
            : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _searchMediatorFactory = searchMediatorFactory;
            MessageViewModelComponent = messageViewModelComponent;
            _tackleGearSearchComponent = tackleGearSearchComponent;
            _listItemBuilder = listItemBuilder;
            
            ViewName = Resources.Strings.AddGear;
        }

        /// <summary>
        /// MvvmCross calls Prepare before Initialize, so the caller's list mode is in place before
        /// the mediator is built.
        /// </summary>
        public virtual void Prepare(Parameters parameters)
        {
            ListMode = parameters.ListMode;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            
            SearchMediator = _searchMediatorFactory.Create(this, _tackleGearSearchComponent, MessageViewModelComponent);
            // The filter runs on each delayed search's arguments and keeps category tags visible
            // even when the search is already filtered by one of them.
            TackleSearchMediator.SetSearchDelayedArgsFilter(args =>
            {
                args.ShowSearchCategoriesTagsEvenIfFilteredByOneOfThem = true;
            });
            // The message component is wired only after the filter is set, and data loads last, so
            // both are ready when results arrive.
            MessageViewModelComponent.Initialize(SearchMediator);
            
            await SearchMediator.LoadDataAsync();
        }

        public async Task DefaultFlowAsync()
        {
            // The category rows are built locally in full, so the list is marked as having no
            // further data to page in.
            ReachedDataEnd = true;
            
            // Any earlier operation is cancelled, and the new token is linked to AliveToken so the
            // clear also stops when the view model's lifetime token is cancelled.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

            await Items.SwitchToAsync(new List<IFAItem>(), _cancellationTokenSource.Token);

            // The categories are shown through FixedCategories, not through Items, which stays
            // empty.
            FixedCategories = new MvxObservableCollection<IFAItem>(CreateCategoryRows());
        }

        private IList<IFAItem> CreateCategoryRows()
        {
            var rows = new List<IFAItem>();
            // GroupBy keeps sections in order of first appearance and items in their original
            // order, so categories in sections A, B, A yield header A with both A items, then
            // header B with its item.
            foreach (var group in TackleGearCategoryModel.AllCategories.GroupBy(x => x.Section))
            {
                rows.Add(new FAListHeaderItem{Title = group.Key});
                rows.AddRange(group.Select(x => _listItemBuilder.BuildDataItem(x)));
            }

            return rows;
        }

        protected override async Task ItemSelected(IFAItem item)
        {
            await ExecuteProtected(async () =>
            {
                // Header rows and any other non-data rows are ignored.
                if (item is not FAListDataItem listItem)
                {
                    return;
                }

                if (IsPicker)
                {
                    _cancellationTokenSource?.Cancel();
                    // In picker mode the row's Id is parsed as an int and returned with its title
                    // as the result.
                    await NavigationService.Close(this, new Result(new IdDescription<int>{Id = int.Parse(listItem.Id), Description = listItem.Title!}));
                    return;
                }
                
                // Outside picker mode, a row with a null or empty Id does nothing.
                if (!string.IsNullOrEmpty(listItem.Id))
                {
                    _cancellationTokenSource?.Cancel();
                    var nextParameters = new TackleGearManufacturerViewModel.Parameters()
                    {
                        ProductBuilder = new TackleGearProductBuilder().WithCategory(int.Parse(listItem.Id), listItem.Title!)
                    };
                    await NavigationService.Navigate<TackleGearManufacturerViewModel, TackleGearManufacturerViewModel.Parameters>(nextParameters);
                }
            });
        }

        public TackleGearProduct BuildCurrentProduct()
        {
            // Built from a fresh builder, so no category or other selection is carried into the
            // product.
            return new TackleGearProductBuilder().Build(false);
        }

        public bool HasItemSelected(string id)
        {
            // Always false, so no row is ever reported as selected.
            return false;
        }

        public Task ClearItems(CancellationToken cancellationToken)
        {
            return Items.ClearAsync(cancellationToken);
        }

        public class Result
        {
            public Result(IdDescription<int> category)
            {
                Category = category;
            }

            public IdDescription<int> Category { get; set; }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // The search mediator is disposed and pending work is cancelled only when the view is
            // really finishing.
            if (viewFinishing)
            {
                SearchMediator?.Dispose();
                _cancellationTokenSource?.Cancel();
            }
        }
    }
}
