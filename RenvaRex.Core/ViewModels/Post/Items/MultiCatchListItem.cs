/*
 * A bindable row for one catch in a multi-catch list. Every display field except Id and the
 * commands is backed by a private field and set through SetProperty, which raises PropertyChanged
 * only when the value differs. Rerunning the builder's Update methods therefore notifies only for
 * fields that changed. The commands take the row itself as their parameter type, so one shared
 * handler can tell which row fired.
 */
using System.Collections.Generic;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post.Items;

public class MultiCatchListItem : MvxNotifyPropertyChanged, IListItem
{
    private bool _isDetectingSpecies;
    private bool _isDetectingWater;
    private bool _hasDetectedNoSpecies;
    private bool _showNoDetectedSpeciesMessage;
    private string _speciesText;
    private string _locationText;
    private string _dateText;
    private string _locationIcon;
    private IEnumerable<Media> _media;
    private bool _hasMedia;
    private bool _hasLocation;
    private bool _hasFishSpecies;
    private bool _hasMeasurements;
    private bool _hasGear;
    private bool _hasMethod;
    private bool _hasWater;

    /// <summary>
    /// Id is a plain property set once by the builder and raises no notification, so changing it
    /// later will not refresh bindings.
    /// </summary>
    public string Id { get; set; }

    public bool IsDetectingSpecies
    {
        get => _isDetectingSpecies;
        set => SetProperty(ref _isDetectingSpecies, value);
    }

    public bool IsDetectingWater
    {
        get => _isDetectingWater;
        set => SetProperty(ref _isDetectingWater, value);
    }

    public bool ShowNoDetectedSpeciesMessage
    {
        get => _showNoDetectedSpeciesMessage;
        set => SetProperty(ref _showNoDetectedSpeciesMessage, value);
    }

    /// <summary>
    /// Records that a finished detection found no species. The builder reads it back when Create
    /// calls UpdateSpecies, where it is still false.
    /// </summary>
    public bool HasDetectedNoSpecies
    {
        get => _hasDetectedNoSpecies;
        set => SetProperty(ref _hasDetectedNoSpecies, value);
    }

    /// <summary>
    /// SpeciesText is null when no species is set and no detection is running, so views must handle
    /// a null text.
    /// </summary>
    public string SpeciesText
    {
        get => _speciesText;
        set => SetProperty(ref _speciesText, value);
    }

    public string LocationText
    {
        get => _locationText;
        set => SetProperty(ref _locationText, value);
    }

    public string DateText
    {
        get => _dateText;
        set => SetProperty(ref _dateText, value);
    }

    public string LocationIcon
    {
        get => _locationIcon;
        set => SetProperty(ref _locationIcon, value);
    }

    /// <summary>
    /// SetProperty compares collections by reference here, so adding to the same collection raises
    /// nothing; assign a new instance to notify.
    /// </summary>
    public IEnumerable<Media> Media
    {
        get => _media;
        set => SetProperty(ref _media, value);
    }

    /// <summary>
    /// The builder derives HasMedia from the catch's media rather than from this property, and
    /// keeps it false for a null or empty collection.
    /// </summary>
    public bool HasMedia
    {
        get => _hasMedia;
        set => SetProperty(ref _hasMedia, value);
    }

    public bool HasWater
    {
        get => _hasWater;
        set => SetProperty(ref _hasWater, value);
    }

    public bool HasLocation
    {
        get => _hasLocation;
        set => SetProperty(ref _hasLocation, value);
    }

    public bool HasFishSpecies
    {
        get => _hasFishSpecies;
        set => SetProperty(ref _hasFishSpecies, value);
    }

    public bool HasMeasurements
    {
        get => _hasMeasurements;
        set => SetProperty(ref _hasMeasurements, value);
    }

    public bool HasGear
    {
        get => _hasGear;
        set => SetProperty(ref _hasGear, value);
    }

    public bool HasMethod
    {
        get => _hasMethod;
        set => SetProperty(ref _hasMethod, value);
    }

    /// <summary>
    /// Commands are plain auto-properties filled once by the builder; replacing one later sends no
    /// change notification.
    /// </summary>
    public IMvxAsyncCommand<MultiCatchListItem> ChangeLocationCommand { get; set; }

    public IMvxAsyncCommand<MultiCatchListItem> ChangeMediaCommand { get; set; }

    public IMvxAsyncCommand<MultiCatchListItem> ChangeFishSpeciesCommand { get; set; }

    public IMvxAsyncCommand<MultiCatchListItem> ChangeMeasurementsCommand { get; set; }

    public IMvxAsyncCommand<MultiCatchListItem> ChangeGearCommand { get; set; }

    public IMvxAsyncCommand<MultiCatchListItem> ChangeMethodCommand { get; set; }

    public IMvxAsyncCommand<MultiCatchListItem> RemovePostCommand { get; set; }

    public IMvxAsyncCommand<MultiCatchListItem> EditPostCommand { get; set; }
}
