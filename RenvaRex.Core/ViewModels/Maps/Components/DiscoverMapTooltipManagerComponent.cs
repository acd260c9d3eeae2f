/*
 * Queues first-run tooltips for map toolbar items as those items appear, and shows them one at a
 * time while showing is allowed. When items become visible, at most one unseen tooltip is queued
 * and an immediate show is tried. ShowTooltipIfNeededWithDelay tries again after three seconds. A
 * shown tooltip is recorded in preferences before ShowTooltipInteraction is raised. When items
 * become invisible, their tooltips are hidden and dropped from the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Maps.Data;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Threading;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public class DiscoverMapTooltipManagerComponent : IDiscoverMapTooltipManagerComponent
{
    private readonly ICoreServices _coreServices;
    private readonly ITaskRunner _runner;
    private readonly RenewableCancellationTokenSource _renewableCancellationTokenSource = new();
    /// <summary>
    /// Starts false, so tooltips can be queued but none show until AllowTooltips is called.
    /// </summary>
    private bool _canShowTooltip;
    private Queue<Tooltips> _pendingTooltips = new();

    public ITMvxInteraction<Tooltips> ShowTooltipInteraction { get; }
    public ITMvxInteraction<Tooltips> HideTooltipInteraction { get; }

    public DiscoverMapTooltipManagerComponent(ICoreServices coreServices, ITaskRunner runner, IMvxHelper mvxHelper)
    {
        _coreServices = coreServices;
        _runner = runner;
        ShowTooltipInteraction = mvxHelper.CreateInteraction<Tooltips>();
        HideTooltipInteraction = mvxHelper.CreateInteraction<Tooltips>();
    }

    public void PreventTooltips()
    {
        _canShowTooltip = false;
    }

    public void AllowTooltips()
    {
        _canShowTooltip = true;
    }

    public void ShowTooltipIfNeededWithDelay()
    {
        var cancellationToken = _renewableCancellationTokenSource.Renew(System.Threading.CancellationToken.None);
        
        _runner.Run(async () =>
        {
            await _runner.Delay(3000);

            // The token is checked only after the wait, so a cancelled wait skips the show.
            if (cancellationToken.IsCancellationRequested) return;
            
            ShowTooltipIfPossible();
        });
    }

    public void ShowTooltipIfPossible()
    {
        if (!_canShowTooltip || !_pendingTooltips.Any()) return;

        if (!_pendingTooltips.TryDequeue(out var nextTooltip)) return;

        switch (nextTooltip)
        {
            case Tooltips.QuickActionsManageToggle:
            {
                // Setting the flag before raising means GetTooltipMappings reports this tooltip as
                // shown, so later visibility calls will not queue it again.
                _coreServices.Preferences.HasShownMapManageQuickActionsTooltip = true;
                ShowTooltipInteraction.Raise(Tooltips.QuickActionsManageToggle);
                break;
            }
            case Tooltips.QuickActionMapModes:
            {
                _coreServices.Preferences.HasShownMapModesTooltip = true;
                ShowTooltipInteraction.Raise(Tooltips.QuickActionMapModes);
                break;
            }
        }
    }

    public void ToolbarItemsBecomeVisible(IReadOnlyList<string> ids)
    {
        foreach (var mapping in GetTooltipMappings())
        {
            var (option, tooltip, hasShownTooltip) = mapping;
        
            // The break below queues at most one tooltip per call, in mapping order. For example,
            // if both QuickActions and MapModes ids arrive and neither tooltip was shown, only
            // QuickActionsManageToggle is queued.
            if (!ids.Contains(option.ToString()) || hasShownTooltip) continue;
        
            _pendingTooltips.Enqueue(tooltip);
            break;
        }

        ShowTooltipIfPossible();
    }

    public void ToolbarItemsBecomeInvisible(IReadOnlyList<string> ids)
    {
        foreach (var mapping in GetTooltipMappings())
        {
            var (option, tooltip, hasShownTooltip) = mapping;

            if (!ids.Contains(option.ToString())) continue;
            
            // Hide is raised for every matching id, whether or not that tooltip was ever shown or
            // queued.
            HideTooltipInteraction.Raise(tooltip);

            if (_pendingTooltips.Contains(tooltip))
            {
                // Rebuilding the queue drops every copy of this tooltip and keeps the other
                // entries in order.
                _pendingTooltips = new Queue<Tooltips>(_pendingTooltips.Where(c => c != tooltip));
            }
        }
    }

    /// <summary>
    /// Builds a new array on each call, so it always reflects the current preference flags.
    /// </summary>
    private (MapQuickMenuOption option, Tooltips tooltip, bool hasShownTooltip)[] GetTooltipMappings()
    {
        return new (MapQuickMenuOption option, Tooltips tooltip, bool hasShownTooltip)[]
        {
            (MapQuickMenuOption.QuickActions, Tooltips.QuickActionsManageToggle, _coreServices.Preferences.HasShownMapManageQuickActionsTooltip),
            (MapQuickMenuOption.MapModes, Tooltips.QuickActionMapModes, _coreServices.Preferences.HasShownMapModesTooltip)
        };
    }
    
    public enum Tooltips
    {
        QuickActionsManageToggle,
        QuickActionMapModes
    }
}
