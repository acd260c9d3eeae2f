/*
 * Simple list row that pairs a title with the command to run when it is tapped.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils
{
    public class TackleGearActionItemViewModel : MvxNotifyPropertyChanged, ITackleGearItemViewModel
    {
        public TackleGearActionItemViewModel(string title, IMvxCommand actionCommand)
        {
            Title = title;
            ActionCommand = actionCommand;
        }

        public string Title { get; }

        public IMvxCommand ActionCommand { get; }
    }
}
