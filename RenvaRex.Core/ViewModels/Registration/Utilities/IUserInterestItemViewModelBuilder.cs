/*
 * Contract for building user interest item view models. They are built either all at once from an
 * OptionSelectionStepGet and OptionSelectionStepPost pair, or one OptionSelectionStepGet.Item at a
 * time with explicit selected and enabled flags. Every item gets an async toggle callback and an
 * optional placeholder image.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Registration;
using RenvaRex.Core.ViewModels.Registration.Data;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Registration.Utilities;

public interface IUserInterestItemViewModelBuilder
{
    IEnumerable<UserInterestItemViewModel> BuildUserInterestItemViewModels(
        OptionSelectionStepGet optionSelectionStepGet,
        OptionSelectionStepPost optionSelectionStepPost,
        Func<UserInterestItemViewModel, Task> toggleSelectAction,
        Media imagePlaceholder = default);

    UserInterestItemViewModel BuildUserInterestItemViewModel(
        OptionSelectionStepGet.Item model,
        Func<UserInterestItemViewModel, Task> toggleSelectAction,
        bool isSelected,
        bool isEnabled,
        Media imagePlaceholder = default);
}
