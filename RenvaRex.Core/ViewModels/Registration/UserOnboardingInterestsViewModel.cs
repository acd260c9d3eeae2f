/*
 * Drives an onboarding step where the user picks between a minimum and a maximum number of
 * options. Prepare copies the step's stored selection into the outgoing post data, keeping only
 * ids still offered, and picks a screen-tracking name. Initialize then fills Items through the
 * builder, giving each row ToggleInterest as its action. ToggleInterest keeps each row's flags and
 * the post Selection in step, then refreshes the counter text and the Next command.
 */
using RenvaRex.Core.ViewModels.Registration;
using RenvaRex.Core.Models.Registration;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.ViewModels.Registration;
using RenvaRex.Core.ViewModels.Registration.Data;
using RenvaRex.Core.ViewModels.Registration.Utilities;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Registration.Utilities;
using MvvmCross.Navigation.EventArguments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.ViewModels.Registration.Data;
using RenvaRex.Core.Services;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Registration;

public class UserOnboardingInterestsViewModel : BaseUserOnboardingViewModel
{
    private const string BundleKey = $"UserOnboardingInterestsViewModelBundleKey";

    /// <summary>
    /// Both views cast the base step fields with as, so each is null if its field holds another
    /// step type.
    /// </summary>
    private OptionSelectionStepPost StepDataPost => _stepDataPost as OptionSelectionStepPost;
    private OptionSelectionStepGet StepDataGet => _stepDataGet as OptionSelectionStepGet;
    /// <summary>
    /// Counter shown to the user: 2 chosen with MaxSelection 5 reads "2/5".
    /// </summary>
    public string SelectedText
    {
        get
        {
            var selectionCount = StepDataPost.Selection.Count();
            var maximumSelection = StepDataGet.MaxSelection;
            return $"{selectionCount}/{maximumSelection}";
        }
    }
    /// <summary>
    /// With StepIndex 0 and StepCount 4 this reads "1/4".
    /// </summary>
    public string StepCountText => $"{StepIndex + 1}/{StepCount}";

    /// <summary>
    /// Step ids with a fixed screen-tracking name; Prepare gives any other id a name built from the
    /// step title.
    /// </summary>
    readonly Dictionary<string, string> _screenViewForTrackingDictionary =
        new()
        {
            { "interest_selection", "Onboarding - App Interests" },
            { "water_selection", "Onboarding - Water Types" },
            { "species_selection", "Onboarding - Target Species" }
        };

    /// <summary>
    /// Items
    /// </summary>
    public FAObservableCollection<UserInterestItemViewModel> Items { get; set; } = new();

    private readonly IUserInterestItemViewModelBuilder _userInterestItemViewModelBuilder;

    public UserOnboardingInterestsViewModel(
        ICoreServices coreServices,
        IUserInterestItemViewModelBuilder userInterestItemViewModelBuilder,
        IUserOnboardingService userOnboardingService,
        IUserOnboardingEventTracker userOnboardingEventTracker)
        : base(coreServices, userOnboardingService, userOnboardingEventTracker)
    {
        _userInterestItemViewModelBuilder = userInterestItemViewModelBuilder;
    }

    public override void Prepare(Parameters parameter)
    {
        base.Prepare(parameter);

        // Drops stored ids that are no longer among the step's items: Selection [a, z] with items
        // a and b gives [a]. A null Selection becomes an empty list.
        _stepDataPost = new OptionSelectionStepPost(_stepDataGet.Id)
        {
            Selection = StepDataGet.Selection?.Where(s => StepDataGet.Items.Any(i => i.Id == s)).ToList() ?? new List<string>()
        };
        
        // Substituting string.Empty for a null Id avoids a lookup with a null key, which
        // Dictionary rejects. An unmapped id gets "Onboarding - " followed by the step title.
        ViewNameForScreenTracking = _screenViewForTrackingDictionary.ContainsKey(_stepDataPost.Id ?? string.Empty)
            ? _screenViewForTrackingDictionary[_stepDataPost.Id]
            : $"Onboarding - {_stepDataGet.Title}";
        ShouldTrackScreenView = true;
    }
    
    /// <summary>
    /// Only the species step gets a fallback image, and the builder uses it only for items that
    /// have no Image of their own.
    /// </summary>
    private Media ImagePlaceholder
    {
        get
        {
            return _stepDataGet.Id switch
            {
                "species_selection" => new Media { MediaUri = "avatar_fish_empty" }, // Show an avatar placeholder
                _ => null // No image placeholder for other steps
            };
        }
    }
    
    public override async Task Initialize()
    {
        // Replaces the contents of Items with one row per step item, each wired to ToggleInterest.
        await Items.SwitchToAsync(
            _userInterestItemViewModelBuilder.BuildUserInterestItemViewModels(
                StepDataGet,
                StepDataPost,
                ToggleInterest,
                ImagePlaceholder),
            AliveToken);
    }

    private Task ToggleInterest(UserInterestItemViewModel interestItemViewModel)
        => ExecuteProtected(
            async () =>
            {
                if (interestItemViewModel == null)
                {
                    return;
                }

// Track whether the selection was at max before any changes
                var wasAtMaxSelection = StepDataPost.Selection.Count() == StepDataGet.MaxSelection;
            
                // Deselecting clears and refreshes the row before removing its id. Selecting is
                // ignored when Selection already holds MaxSelection ids.
                if (interestItemViewModel.IsSelected)
                {
                    interestItemViewModel.IsSelected = false;
                    await Items.NotifyItemRefreshedAsync(interestItemViewModel, AliveToken);
                    StepDataPost.Selection.Remove(interestItemViewModel.Id);
                }
                else
                {
                    // Only allow selection if below MaxSelection
                    if (StepDataPost.Selection.Count() < StepDataGet.MaxSelection)
                    {
                        interestItemViewModel.IsSelected = true;
                        await Items.NotifyItemRefreshedAsync(interestItemViewModel, AliveToken);
                        // Builds a new list with the id appended, and Distinct keeps a repeated id
                        // from being counted twice.
                        StepDataPost.Selection = StepDataPost.Selection.Append(interestItemViewModel.Id).Distinct().ToList();
                    }
                }

                // Update IsEnabled for all other items
                if (StepDataPost.Selection.Count() == StepDataGet.MaxSelection)
                {
                    // Disable all non-selected items
                    foreach (var item in Items)
                    {
                        // Reaching the maximum disables every unchosen row. With MaxSelection 3,
                        // the third pick disables all the remaining rows.
                        if (!item.IsSelected)
                        {
                            item.IsEnabled = false;
                            await Items.NotifyItemRefreshedAsync(item, AliveToken);
                        }
                    }
                }
                else if (wasAtMaxSelection && StepDataPost.Selection.Count() < StepDataGet.MaxSelection)
                {
                    // Re-enable all non-selected items
                    foreach (var item in Items)
                    {
                        // Runs only when a deselect takes Selection from the maximum to below it,
                        // such as 3 to 2 with MaxSelection 3. In other cases rows keep their
                        // current IsEnabled.
                        if (!item.IsSelected)
                        {
                            item.IsEnabled = true;
                            await Items.NotifyItemRefreshedAsync(item, AliveToken);
                        }
                    }
                }

                // The counter text and the availability of Next both depend on the new Selection
                // count.
                await RaisePropertyChanged(nameof(SelectedText));
                NextCommand.RaiseCanExecuteChanged();
            });

    
    /// <summary>
    /// Next is allowed once at least MinSelection ids are chosen. A null Selection makes the lifted
    /// comparison false.
    /// </summary>
    protected override bool CanNext()
        => StepDataPost.Selection?.Count() >= StepDataGet.MinSelection;
}
