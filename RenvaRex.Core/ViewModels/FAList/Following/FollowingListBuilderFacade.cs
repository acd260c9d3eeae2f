/*
 * Turns followed entities into list items by delegating to the list item builder, passing the
 * follow and detail commands it stores. Initialize must run first: BuildListItems throws until it
 * has. The entity type decides which summary model the list is cast to and which builder overload
 * runs. BuildListItem fills in an existing item rather than creating a new one.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Anglers.Utils;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.ViewModels.FAList.Following;

public class FollowingListBuilderFacade : IFollowingListBuilderFacade
{
    private readonly IListItemBuilder _listItemBuilder;
    private readonly IPreferences _preferences;
    private IMvxCommand<FAListDataItem> _followCommand;
    private IMvxCommand<FAListDataItem> _showDetailCommand;
    /// <summary>
    /// Set only by Initialize, and only BuildListItems checks it.
    /// </summary>
    private bool _initialized;

    public FollowingListBuilderFacade(IListItemBuilder listItemBuilder, IPreferences preferences)
    {
        _preferences = preferences;
        _listItemBuilder = listItemBuilder;
    }

    public void Initialize(IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> showDetailCommand)
    {
        _followCommand = followCommand;
        _showDetailCommand = showDetailCommand;
        _initialized = true;
    }

    public IList<IFAItem> BuildListItems(EntityType entityType, IList<IFollowableEntity> following)
    {
        if (!_initialized)
        {
            throw new Exception("Must call Initialize before using");
        }

        // Null and empty input both give a new empty list rather than null.
        if (following == null || !following.Any())
        {
            return new List<IFAItem>();
        }

        IList<IFAItem> items = null;

        switch (entityType)
        {
            case EntityType.BodyOfWater:
                // Cast throws InvalidCastException if any element is not of the type implied by
                // entityType, so the list must match the type passed in.
                items = new List<IFAItem>(following.Cast<BodyOfWaterSummaryModel>().Select(x => _listItemBuilder.BuildDataItem(x, false, _followCommand, _showDetailCommand)));
                break;

            case EntityType.FishSpecies:
                items = new List<IFAItem>(following.Cast<FishSpeciesSummaryModel>().Select(x => _listItemBuilder.BuildDataItem(x, ListMode.NoPick, false, false, _followCommand, _showDetailCommand)));
                break;

            case EntityType.User:
                // The last argument marks the item that represents the current user, found by
                // comparing its Id with the stored UserId.
                items = new List<IFAItem>(following.Cast<AnglerSummaryModel>().Select(x => _listItemBuilder.BuildDataItem(x, _followCommand, x.Id == _preferences.UserId)));
                break;

            // Unsupported types give an empty list rather than an exception.
            default:
                items = new List<IFAItem>();
                break;
        }

        return items;
    }

    /// <summary>
    /// Only BodyOfWater and FishSpecies are handled; other types leave the item untouched. The as
    /// cast yields null when the model does not match, and that null is passed to the builder.
    /// </summary>
    public void BuildListItem(FAListDataItem item, EntityType entityType, IFollowableEntity model)
    {
        switch (entityType)
        {
            case EntityType.BodyOfWater:
                _listItemBuilder.BuildDataItem(item, model as BodyOfWaterSummaryModel, false, _followCommand, _showDetailCommand);
                break;

            case EntityType.FishSpecies:
                _listItemBuilder.BuildDataItem(item, model as FishSpeciesSummaryModel, ListMode.NoPick, false, false, _followCommand, _showDetailCommand);
                break;
        }
    }
}
