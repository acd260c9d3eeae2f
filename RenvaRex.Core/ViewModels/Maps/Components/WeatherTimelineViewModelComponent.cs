/*
 * Drives the weather timeline panel of the discover map. It reads the active weather layers from
 * the view model's MapDataSettings, and from them builds a tag list (an "Add" entry plus every
 * layer seen since the last clear) and timeline settings sized to the layers' ranges. Toggling a
 * tag updates the local list and tags at once, then pushes the layers to the view model after a
 * one-second wait. InitializeAsync must run before anything else, because every other path uses
 * the stored view model.
 */
using System.Windows.Input;

using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Utils;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Groups.Utils;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IWeatherTimelineViewModelComponent : IBaseViewModelComponent
{
    event EventHandler OnVisibilityChanged;
    ICommand ShowTimelineCommand { get; }
    ICommand CloseCommand { get; }
    FAObservableCollection<TagListItem> SelectedLayers { get; }

    bool ShowTimelineControl { get; set; }
    TimelineSettings? TimelineSettings { get; set; }
    bool IsPlaybackEnabled { get; }
    ICommand ToggleTimelineCommand { get; }

    Task InitializeAsync(DiscoverMapViewModel viewModel);

    Task ResetAsync();

    void CloseIfEmpty();

    Task ShowIfAnyWeatherActiveAsync();
}

public class WeatherTimelineViewModelComponent : BaseViewModelComponent, IWeatherTimelineViewModelComponent
{
    private readonly IMapModesManager _mapModesManager;
    /// <summary>
    /// Renewed on each toggle and on close; the delayed push in ToggleLayer proceeds only if the
    /// token it received is still uncancelled after its wait.
    /// </summary>
    private RenewableCancellationTokenSource _updateTokenSource = new RenewableCancellationTokenSource();
    private List<WeatherLayerType> _currentLayers = new();
    /// <summary>
    /// Every layer loaded since the last clear, so a deselected layer stays listed and can be
    /// selected again.
    /// </summary>
    private HashSet<WeatherLayerType> _layerHistory = new();
    private bool _showTimeline;
    private TimelineSettings? _timelineSettings;
    private DiscoverMapViewModel _viewModel;

    public bool ShowTimelineControl
    {
        get => _showTimeline;

        set
        {
            // The event fires only when SetProperty reports an actual change.
            if (SetProperty(ref _showTimeline, value))
                OnVisibilityChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    public FAObservableCollection<TagListItem> SelectedLayers { get; } = new();

    public TimelineSettings? TimelineSettings
    {
        get => _timelineSettings;
        set => SetProperty(ref _timelineSettings, value);
    }

    /// <summary>
    /// Computed, so it is not notified automatically; ReloadAndRebuildAsync raises it by name.
    /// </summary>
    public bool IsPlaybackEnabled => _currentLayers.Any();

    public event EventHandler OnVisibilityChanged;
    public ICommand ShowTimelineCommand { get; }
    public ICommand CloseCommand { get; }
    public ICommand ToggleTimelineCommand { get; }

    public WeatherTimelineViewModelComponent(
        ICoreServices coreServices,
        IMapModesManager mapModesManager)
        : base(coreServices)
    {
        _mapModesManager = mapModesManager;
        ShowTimelineCommand = new FAMvxAsyncCommand(ShowAsync);
        CloseCommand = new FAMvxAsyncCommand(CloseAsync);
        ToggleTimelineCommand = new FAMvxAsyncCommand(ToggleVisibilityAsync);
    }

    private async Task ToggleVisibilityAsync()
    {
        if (ShowTimelineControl)
        {
            await CloseAsync();
        }
        else
        {
            await ShowAsync();
        }
    }

    private async Task CloseAsync()
    {
        _updateTokenSource.Renew();
        await _viewModel.RemoveAllWeatherLayersAsync();
        CloseIfEmpty();
    }

    private async Task ShowAsync()
    {
        // Clearing history first makes the list start from only the layers that are currently
        // active.
        _layerHistory.Clear();
        await ReloadAndRebuildAsync();
        ShowTimelineControl = true;
    }

    public Task InitializeAsync(DiscoverMapViewModel viewModel)
    {
        _viewModel = viewModel;
        return Task.CompletedTask;
    }

    public async Task ResetAsync()
    {
        _layerHistory.Clear();
        await ReloadAndRebuildAsync();
        CloseIfEmpty();
    }

    private async Task ToggleLayer(WeatherLayerType layer)
    {
        var token = _updateTokenSource.Renew();

        if (_currentLayers.Contains(layer))
        {
            _currentLayers.Remove(layer);
        }
        else
        {
            _currentLayers.Add(layer);
        }

        // The tags are rebuilt right away so the selection shows before the map is updated.
        await Rebuild();

        Task
            .Run(async () =>
            {
                // Wait a bit in case user is rapidly toggling options
                await Task.Delay(TimeSpan.FromSeconds(1));

                // Skipped when the token was cancelled during the wait, so a burst of toggles
                // results in one push.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // ToArray copies the list at send time, so it reflects every toggle made during
                // the wait.
                await _viewModel.SetWeatherLayersAsync(_currentLayers.ToArray());
            }, token)
            .FireAndForget();
    }

    public void CloseIfEmpty()
    {
        if (!_currentLayers.Any())
        {
            // History is cleared only when no layer is active, so hiding the panel also forgets
            // deselected layers.
            _layerHistory.Clear();
            ShowTimelineControl = false;
        }
    }

    public async Task ShowIfAnyWeatherActiveAsync()
    {
        LoadCurrentLayers();

        // A non-empty history alone still triggers a rebuild so deselected tags refresh, but the
        // panel is shown only with an active layer.
        if (_currentLayers.Any() || _layerHistory.Any())
        {
            await ReloadAndRebuildAsync();
        }

        if (_currentLayers.Any())
        {
            ShowTimelineControl = true;
        }
    }

    private async Task ReloadAndRebuildAsync()
    {
        LoadCurrentLayers();
        TimelineSettings = BuildTimelineSettings();
        await RaisePropertyChanged(nameof(IsPlaybackEnabled));
        await Rebuild();
    }

    private async Task Rebuild()
    {
        var items = BuildLayers().ToList();

        await SelectedLayers
            .BatchUpdate()
            .Switch(items, IsMatch, HasUpdated)
            .ApplyAsync(_viewModel.AliveToken);
    }

    private void LoadCurrentLayers()
    {
        var currentLayers = _viewModel.MapDataSettings.WeatherLayers.ToList();

        foreach (var layer in currentLayers)
        {
            _layerHistory.Add(layer);
        }

        // The field is replaced by a fresh list, while history only grows here.
        _currentLayers = currentLayers;
    }

    bool HasUpdated(TagListItem a, TagListItem b)
    {
        // A tag with a matching Id is updated when its name or selection differs; image changes
        // are not checked.
        return a?.Name != b?.Name || a?.Selected != b?.Selected;
    }

    bool IsMatch(TagListItem a, TagListItem b)
    {
        // Ids are "add" or "weather_" plus the layer, so each layer keeps its own row.
        return a?.Id == b?.Id;
    }

    private TimelineSettings BuildTimelineSettings()
    {
        var layerRanges = _currentLayers
            .Select(c => c.AsRange())
            .ToList();

        var minHistoryDay = -2;
        var maxForecastDay = 7;

        // Example: ranges (-5d, +10d) and (-1d, +3d) give -5 and 10, clamped below to -2 and 7, so
        // the range is 9 days and SecondsPerFullRange is 24 × 9 = 216 s. A single layer of (-1d,
        // +3d) gives 4 days, or 96 s.
        var historyDays = layerRanges.Count > 0
            ? layerRanges.Min(c => c.Item1.TotalDays)
            : minHistoryDay;

        var forecastDays = layerRanges.Count > 0
            ? layerRanges.Max(c => c.Item2.TotalDays)
            : maxForecastDay;

        var from = TimeSpan.FromDays(Math.Max(historyDays, minHistoryDay));
        var to = TimeSpan.FromDays(Math.Min(forecastDays, maxForecastDay));

        var range = to - from;

        var speedCoeff = 24.0;
        var animationSpeed = 1f;

        return new TimelineSettings(
            DateTime.Now,
            From: from,
            To: to,
            SecondsPerFullRange: TimeSpan.FromSeconds(
                speedCoeff * range.TotalDays * animationSpeed),
            Increment: 1,
            ToggleableTimeLength: TimeSpan.FromSeconds(1)
        );
    }

    private IEnumerable<TagListItem> BuildLayers()
    {
        // Snapshots are taken when enumeration starts, so later changes to the fields do not
        // disturb it.
        var layerHistory = _layerHistory.ToArray();
        var currentLayers = _currentLayers.ToArray();

        // The "add" tag always comes first; its label shortens once any layer is in the history.
        yield return new TagListItem
        {
            Id = "add",
            Image = new Media
            {
                MediaUri = $"add_white_icon",
            },
            Name = layerHistory.Any() ? $"Add" : $"Add Layers",
        };

        foreach (var layer in layerHistory)
        {
            yield return new TagListItem
            {
                Id = $"weather_{layer}",
                Image = new Media
                {
                    MediaUri = layer.GetImage()
                },
                Name = layer.GetName(),
                Selected = currentLayers.Contains(layer),
                SelectCommand = new FAMvxAsyncCommand(() => ToggleLayer(layer), null, true)
            };
        }
    }

}
