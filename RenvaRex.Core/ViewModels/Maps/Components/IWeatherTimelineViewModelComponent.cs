/*
 * Weather timeline component for the discover map. InitializeAsync binds a DiscoverMapViewModel,
 * and ShowTimelineControl with OnVisibilityChanged tracks whether the control shows.
 * SelectedLayers lists layers as tags, and plain ICommand properties show, close or toggle the
 * timeline. TimelineSettings is nullable.
 */
using System.Windows.Input;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Groups.Utils;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IWeatherTimelineViewModelComponent
{
    event EventHandler OnVisibilityChanged;
    bool IsPlaybackEnabled { get; }
    bool ShowTimelineControl { get; set; }
    TimelineSettings? TimelineSettings { get; }
    FAObservableCollection<TagListItem> SelectedLayers { get; }
        
    ICommand ShowTimelineCommand { get; }
    ICommand CloseCommand { get; }
    ICommand ToggleTimelineCommand { get; }

    Task ResetAsync();
    Task InitializeAsync(DiscoverMapViewModel viewModel);
    void CloseIfEmpty();
    Task ShowIfAnyWeatherActiveAsync();
}
