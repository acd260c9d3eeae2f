/*
 * Drives one screen of the fishing records flow from its Parameters, which Prepare must set before
 * Initialize runs. Filter steps load the options of the step's kind through the records service,
 * reloading them on each search with a cancellable token; a picked option opens a new instance of
 * this view model with the option added to the query. Species and water picks lead to an end step,
 * which loads the matching records grouped by owner and shows a message when there are none. The
 * parameters are saved to and restored from the bundle as JSON.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Records;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Records.Builders;
using RenvaRex.Core.ViewModels.Records.Data;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Records
{
    /// <summary>
    /// One step of the fishing records flow. Filter steps list the options of one filter kind,
    /// searchable; picking an option narrows the query and opens the next step. The end steps list
    /// the records that match the query.
    /// </summary>
    public class RecordsFiltersViewModel : BaseViewModel, IMvxViewModel<RecordsFiltersViewModel.Parameters>
    {
        /// <summary>
        /// Options are fetched in one request of up to 30; the returned pagination is discarded, so
        /// no further pages are loaded.
        /// </summary>
        private const int PAGE_SIZE = 30;
        /// <summary>
        /// Key under which the parameters are stored in the bundle; it is listed in BundleKeys so
        /// the base class passes it back to OnSerializedDataRestored.
        /// </summary>
        private const string BundleKey = nameof(RecordsFiltersViewModel) + "BundleKey";

        private readonly IRecordsServices _recordsServices;
        private readonly IRecordSearchItemBuilder _searchItemBuilder;
        private readonly IRecordsItemBuilder _recordsItemBuilder;
        private Parameters _parameters;
        /// <summary>
        /// Replaced on each search so that the previous request can be cancelled.
        /// </summary>
        private CancellationTokenSource _searchCancellationTokenSource;
        private bool _isLoading;

        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

        public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem>();
        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public bool IsLoading
        {
            get => _isLoading;
            private set => SetProperty(ref _isLoading, value);
        }

        /// <summary>
        /// Null parameters count as StartAll, a filter step, so search is shown.
        /// </summary>
        public bool ShowSearch => !IsEndStep(_parameters?.Step ?? RecordFilterStep.StartAll);

        public IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }

        public RecordsFiltersViewModel(
            ICoreServices coreServices,
            IRecordsServices recordsServices,
            IRecordSearchItemBuilder searchItemBuilder,
            IRecordsItemBuilder recordsItemBuilder,
            IMessageViewModelComponent messageViewModelComponent)
            : base(coreServices)
        {
            _recordsServices = recordsServices;
            _searchItemBuilder = searchItemBuilder;
            _recordsItemBuilder = recordsItemBuilder;
            MessageViewModelComponent = messageViewModelComponent;

            ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(ItemSelectedAsync);
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Records";
        }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Filter steps get the general or the IGFA title; end steps replace it below.
            ViewName = _parameters.Step == RecordFilterStep.StartIGFA ? "IGFA™ World Records" : "Fishing Records";
            if (IsEndStep(_parameters.Step))
            {
                // An end step is titled after the picked water or species, keeping the general
                // title when the query has no name for it.
                ViewName = _parameters.Query.NameFor(_parameters.Step == RecordFilterStep.EndNavigateToWaters
                    ? RecordFilterItemType.Waters
                    : RecordFilterItemType.Species) ?? ViewName;
            }

            // The first options load runs with no search term and only AliveToken, so later
            // searches do not cancel it.
            await ExecuteProtected(() => IsEndStep(_parameters.Step) ? LoadRecordsAsync() : LoadOptionsAsync(null, AliveToken));
        }

        /// <summary>
        /// Filters the options of this step by name; end steps are not searchable.
        /// </summary>
        public override Task SearchAsync(string searchText)
        {
            if (IsEndStep(_parameters.Step))
            {
                return Task.CompletedTask;
            }

            // Cancelling the previous search stops a stale request; linking the new token to
            // AliveToken also stops the current one when the screen goes away.
            _searchCancellationTokenSource?.Cancel();
            _searchCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            var token = _searchCancellationTokenSource.Token;
            return ExecuteProtected(() => LoadOptionsAsync(searchText, token));
        }

        private async Task LoadOptionsAsync(string searchTerm, CancellationToken cancellationToken)
        {
            try
            {
                IsLoading = true;
                var (options, _) = await _recordsServices.SearchAsync(searchTerm, FilterTypeFor(_parameters.Step), _parameters.Query, null, PAGE_SIZE, cancellationToken);
                // A search cancelled while awaiting returns before touching Items, so an older
                // response cannot replace newer results.
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // A null or empty answer shows a single empty-message row that names the search
                // term.
                var items = options?.Any() == true
                    ? options.Select(_searchItemBuilder.BuildItem).ToList()
                    : new List<IListItem> { _searchItemBuilder.BuildEmptyMessage(searchTerm) };

                await Items.SwitchToAsync(items, cancellationToken);
            }
            finally
            {
                // Cleared in finally so that an exception does not leave the loading state on.
                IsLoading = false;
            }
        }

        private async Task LoadRecordsAsync()
        {
            try
            {
                IsLoading = true;
                // Any earlier empty message is hidden before the reload.
                MessageViewModelComponent.ShowMessage = false;

                var records = await _recordsServices.GetRecords(_parameters.Query, AliveToken);
                // Groups are built collapsed and then flattened, so the list reads: header, up to
                // five records, next header.
                var items = _recordsItemBuilder.BuildItems(records ?? new List<FishingRecordByOwner>(), false)
                    .SelectMany(group => group)
                    .ToList();

                await Items.SwitchToAsync(items, AliveToken);

                // No rows means no owner had records; the message speaks of the water or the
                // species according to the end step.
                if (items.Count == 0)
                {
                    MessageViewModelComponent.Show(_recordsItemBuilder.BuildEmptyMessage(
                        _parameters.Step == RecordFilterStep.EndNavigateToWaters ? EntityType.BodyOfWater : EntityType.FishSpecies));
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// A picked species or water ends the flow on its records; any other pick narrows the
        /// query and moves on to choosing a species.
        /// </summary>
        private Task ItemSelectedAsync(IListItem item)
            => ExecuteProtected(async () =>
            {
                // Rows that are not options, such as the empty message, do nothing when tapped.
                if (item is not IRecordSearchListItem option)
                {
                    return;
                }

                // The query gains the picked option's type, id and name; the name later serves as
                // an end step's title.
                var query = _parameters.Query.With(option.Type, option.Id, (string)option.Name);
                // Picking an organization on the Organizations step leads to the Species step with
                // that organization in the query; picking a species there then leads to
                // EndNavigateToSpecies.
                var nextStep = option.Type switch
                {
                    RecordFilterItemType.Species => RecordFilterStep.EndNavigateToSpecies,
                    RecordFilterItemType.Waters => RecordFilterStep.EndNavigateToWaters,
                    _ => RecordFilterStep.Species
                };

                await NavigationService.Navigate<RecordsFiltersViewModel, Parameters>(new Parameters
                {
                    Step = nextStep,
                    Query = query
                });
            });

        private static bool IsEndStep(RecordFilterStep step)
            => step == RecordFilterStep.EndNavigateToSpecies || step == RecordFilterStep.EndNavigateToWaters;

        /// <summary>
        /// Steps with no kind of their own, including both start steps and Species, list species.
        /// </summary>
        private static RecordFilterItemType FilterTypeFor(RecordFilterStep step) => step switch
        {
            RecordFilterStep.TabsPredefined => RecordFilterItemType.PredefinedFilters,
            RecordFilterStep.TabsCategory => RecordFilterItemType.Categories,
            RecordFilterStep.Organizations => RecordFilterItemType.Organizations,
            RecordFilterStep.States => RecordFilterItemType.States,
            RecordFilterStep.Waters => RecordFilterItemType.Waters,
            _ => RecordFilterItemType.Species
        };

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // The parameters, with the query built so far, are saved so that a recreated screen
            // comes back on the same step.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                // Other keys are ignored here.
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            }
        }

        /// <summary>
        /// The start factories set only the step; the Query is built up by ItemSelectedAsync as
        /// options are picked.
        /// </summary>
        public class Parameters
        {
            public RecordFilterStep Step { get; set; }
            public RecordFilterQuery Query { get; set; }

            /// <summary>
            /// All fishing records, starting from the species.
            /// </summary>
            public static Parameters Start() => new Parameters { Step = RecordFilterStep.StartAll };

            /// <summary>
            /// The IGFA world records, starting from the species.
            /// </summary>
            public static Parameters StartIGFA() => new Parameters { Step = RecordFilterStep.StartIGFA };
        }
    }
}
