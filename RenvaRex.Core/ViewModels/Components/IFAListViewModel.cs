/*
 * A list view model that inherits AliveToken, holds observable item and search item collections,
 * and has a settable flag for reaching the end of the data.
 */
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using MvvmCross;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels.Components;

public interface IFAListViewModel : IAliveViewModel
{
    FAObservableCollection<IFAItem> Items { get; }
    FAObservableCollection<IFAItem> SearchItems { get; }
    bool ReachedDataEnd { get; set; }
}
