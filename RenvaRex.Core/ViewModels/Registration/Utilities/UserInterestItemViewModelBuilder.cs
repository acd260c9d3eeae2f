/*
 * Turns a step's option items into row view models. Each row's selected and enabled flags come
 * from the current post Selection and MaxSelection, and its toggle command is wired to the
 * supplied action.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Registration;
using RenvaRex.Core.ViewModels.Registration.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Registration.Utilities;

public class UserInterestItemViewModelBuilder : IUserInterestItemViewModelBuilder
{
    public IEnumerable<UserInterestItemViewModel> BuildUserInterestItemViewModels(
        OptionSelectionStepGet optionSelectionStepGet,
        OptionSelectionStepPost optionSelectionStepPost,
        Func<UserInterestItemViewModel, Task> toggleSelectAction,
        Media imagePlaceholder = null)
    {
        // Null step data yields no rows.
        if (optionSelectionStepGet == null)
        {
            return new List<UserInterestItemViewModel>();
        }

        // Select is deferred, so rows are built and Selection is read only when the caller
        // enumerates. A row stays enabled while the count is below the maximum or the row is
        // already chosen: with MaxSelection 2 and Selection [a, b], row c is disabled.
        return optionSelectionStepGet.Items.Select(model =>
            BuildUserInterestItemViewModel(
                model,
                toggleSelectAction,
                optionSelectionStepPost.Selection?.Contains(model.Id) == true, // Is selected
                (optionSelectionStepPost.Selection.Count() < optionSelectionStepGet.MaxSelection ||
                 optionSelectionStepPost.Selection?.Contains(model.Id) == true), // Is enabled
                imagePlaceholder));
    }

    public UserInterestItemViewModel BuildUserInterestItemViewModel(
        OptionSelectionStepGet.Item model,
        Func<UserInterestItemViewModel, Task> toggleSelectAction,
        bool isSelected,
        bool isEnabled,
        Media imagePlaceholder = null)
    {
        var itemViewModel = new UserInterestItemViewModel
        {
            Id = model.Id,
            Title = model.Title,
            Subtitle = model.Subtitle,
            Photo = model.Image ?? imagePlaceholder,
            IsSelected = isSelected,
            IsEnabled = isEnabled
        };

        // The command is assigned after construction so the lambda captures the finished row and
        // passes that same instance to the action.
        itemViewModel.ToggleSelectCommand = new FAMvxAsyncCommand(() => toggleSelectAction(itemViewModel));

        return itemViewModel;
    }
}
