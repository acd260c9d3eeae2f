using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.CatchStats.Messages;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.CatchStats
{
    /// <summary>
    /// The catch intel screen of an entity (angler, group, page, water, species): the catch stats
    /// component with its dimensions, highlights and list, and the filters that the user changes on
    /// the filter screen.
    /// </summary>
    public class CatchIntelViewModel : BaseViewModel, IMvxViewModel<CatchIntelViewModel.Parameters>
    {
        private CatchStatsFilterHighlight _highlightsAndFilters;
        private Parameters _parameters;
        private MvxSubscriptionToken _changeFiltersRequestToken;

        public CatchIntelViewModel(ICoreServices coreServices, ICatchStatsViewModelComponent catchStatsViewModelComponent)
            : base(coreServices)
        {
            CatchStatsViewModelComponent = catchStatsViewModelComponent;
            ChangeFiltersCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ChangeFiltersAsync));
            ViewName = Strings.CatchIntel;
            ViewNameForScreenTracking = "Catch Intel";
            ShouldTrackScreenView = true;
        }

        public ICatchStatsViewModelComponent CatchStatsViewModelComponent { get; }

        public IMvxAsyncCommand ChangeFiltersCommand { get; }

        public bool HasFiltersApplied => CatchStatsViewModelComponent.HasFiltersApplied;

        /// <summary>
        /// The component keeps the same filters and highlights object, so a filter change made here
        /// is what it loads next.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            _highlightsAndFilters = parameter.HighlightsAndFilters ?? new CatchStatsFilterHighlight();
            _highlightsAndFilters.Filters ??= new CatchStatsFilter();

            CatchStatsViewModelComponent.Prepare(this, new CatchStatsViewModelComponent.Parameters
            {
                CatchStatsStrategyBundle = parameter.CatchStatsStrategyBundle,
                Dimension = parameter.Dimension,
                ListOrder = parameter.ListOrder,
                HighlightsAndFilters = _highlightsAndFilters,
            }, AliveToken);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The component's empty message asks for the filters through the messenger.
            _changeFiltersRequestToken = Messenger.SubscribeOnMainThread<CatchStatsChangeFiltersRequestMessage>(OnChangeFiltersRequest);

            await CatchStatsViewModelComponent.Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                _changeFiltersRequestToken?.Dispose();
                _changeFiltersRequestToken = null;
            }

            base.ViewDestroy(viewFinishing);
        }

        private Task OnChangeFiltersRequest(CatchStatsChangeFiltersRequestMessage message)
            => message.Sender == CatchStatsViewModelComponent
                ? ExecuteProtected(ChangeFiltersAsync)
                : Task.CompletedTask;

        /// <summary>
        /// Opens the filters as a bottom sheet; a dismissed sheet or unchanged filters reload
        /// nothing.
        /// </summary>
        private async Task ChangeFiltersAsync()
        {
            var parameters = new CatchFiltersViewModel.Parameters
            {
                CatchStatsStrategyBundle = _parameters.CatchStatsStrategyBundle,
                Filters = _highlightsAndFilters.Filters,
                ViewNameForScreenTracking = "Catch Intel Filters",
            };

            var filters = await NavigationService.Navigate<CatchFiltersViewModel, CatchFiltersViewModel.Parameters, CatchStatsFilter>(
                parameters,
                new MvxBundle(new Dictionary<string, string>
                {
                    { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() },
                }));

            if (filters == null || filters.SameAs(_highlightsAndFilters.Filters))
            {
                return;
            }

            _highlightsAndFilters.Filters = filters;
            await CatchStatsViewModelComponent.FiltersChangedAsync();
            await RaisePropertyChanged(nameof(HasFiltersApplied));
        }

        /// <summary>
        /// Dimension and order start at species and count; without filters the screen starts
        /// unfiltered.
        /// </summary>
        public class Parameters
        {
            public ICatchStatsStrategyBundle CatchStatsStrategyBundle { get; set; }
            public CatchStatsDimension Dimension { get; set; } = CatchStatsDimension.Species;
            public CatchStatsOrderBy ListOrder { get; set; } = CatchStatsOrderBy.Count;
            public CatchStatsFilterHighlight HighlightsAndFilters { get; set; }
        }
    }
}
