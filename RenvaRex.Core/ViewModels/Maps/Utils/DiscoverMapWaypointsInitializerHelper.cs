/*
 * Loads the available waypoint types from the catch-filter service into MapDataSettings and keeps
 * that list current. The load runs only while the cached flag is clear, and logout or
 * InvalidateCache clears it. Each waypoint message starts a background refresh that waits for a
 * delayed debouncer turn with a two-second minimum interval. The refresh then reloads the types
 * and compares them with the earlier list. It publishes a WaypointTypeChangedMessage only when a
 * type was added or removed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.CatchFilters;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public class DiscoverMapWaypointsInitializerHelper : IDiscoverMapWaypointsInitializerHelper
{
    private readonly ITurnExecutorWithDebouncer<SimpleState> _debouncer;
    private readonly ICatchFiltersService _catchFiltersService;
    /// <summary>
    /// The subscription tokens are held in fields so they live as long as this helper.
    /// </summary>
    private readonly MvxSubscriptionToken _logoutSubscription;
    private readonly MvxSubscriptionToken _waypointsChanged;
    private readonly IFAMvxMessenger _messanger;
    private readonly ILog _log;

    public DiscoverMapWaypointsInitializerHelper(
        ICatchFiltersService catchFiltersService,
        IFAMvxMessenger messenger,
        ILog log,
        ITurnExecutorFactory turnExecutorFactory
    )
    {
        _catchFiltersService = catchFiltersService;
        _messanger = messenger;
        _log = log;
        _debouncer = turnExecutorFactory.NewSimpleDebouncer();

        _logoutSubscription = messenger.Subscribe<LogoutMessage>(OnLogoutMessage);
        _waypointsChanged = messenger.Subscribe<WaypointMessage>(OnWaypointMessage);
    }

    private void OnLogoutMessage(LogoutMessage obj)
    {
        InvalidateCache();
    }

    /// <summary>
    /// Once set, later InitializeWaypoints calls return without querying the service.
    /// </summary>
    private bool _hasLoadedWaypointTypes = false;

    public async Task InitializeWaypoints(CancellationToken cancellationToken)
    {
        if (!_hasLoadedWaypointTypes)
        {
            var waypointTypeOptions = await _catchFiltersService.GetWaypointsFilterOptions(
                FilterOptionFlags.WaypointTypes,
                cancellationToken
            );

            // A null response or a null type list yields null here.
            var availableWaypointTypes = waypointTypeOptions?.WaypointTypes?.Select(i => i.Type)?.Cast<WaypointType>()
                .ToArray();

            // A missing response still leaves an empty list and sets the flag, so the load is not
            // retried until the cache is invalidated.
            if (availableWaypointTypes == null)
                availableWaypointTypes = [];

            MapDataSettings.AvailableWaypointTypes =
                availableWaypointTypes.Select(w => w.GetEntityType()).ToList();

            _hasLoadedWaypointTypes = true;
        }
    }

    private async Task RefreshWaypoints(CancellationToken cancellationToken)
    {
        // This waits for a debouncer turn, and the using statement releases the turn when the
        // refresh ends.
        using var turn = await _debouncer.RequestBuilder()
            .SetExecutionTime(Debouncer.ExecutionTime.Delayed)
            .SetMininumInterval(TimeSpan.FromSeconds(2))
            .RunAsync(cancellationToken);

        // The list is snapshotted before invalidation so the reload can be compared against it.
        var previousAvailable = MapDataSettings.AvailableWaypointTypes?.ToList() ?? [];

        InvalidateCache();

        await InitializeWaypoints(turn.CancellationToken);

        var newAvailable = MapDataSettings.AvailableWaypointTypes?.ToList() ?? [];

        // For a previous list [A, B] and a new list [B, C], C is added and A is removed.
        var itemsToAdd = newAvailable.Except(previousAvailable).ToArray();

        var itemsToRemove = previousAvailable.Except(newAvailable).ToArray();

        if (itemsToAdd.Any() || itemsToRemove.Any())
        {
            // The second argument is true when the previous list was empty, as on the first load.
            await _messanger.PublishAsync(new WaypointTypeChangedMessage(this, previousAvailable.Count == 0, itemsToAdd,
                itemsToRemove));
        }

        // Both flags are set only after the reload and any publish succeed.
        turn.State.ExecutionStarted = true;
        turn.State.ExecutionEnded = true;
    }

    private void OnWaypointMessage(WaypointMessage arg)
    {
        // The refresh runs off the messenger's thread. Cancellation is ignored, and any other
        // error is logged instead of faulting the task.
        Task.Run(async () =>
        {
            try
            {
                await RefreshWaypoints(CancellationToken.None);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }
        });
    }

    public void InvalidateCache()
    {
        // Clearing the flag makes the next InitializeWaypoints call query the service again.
        _hasLoadedWaypointTypes = false;
    }
}
