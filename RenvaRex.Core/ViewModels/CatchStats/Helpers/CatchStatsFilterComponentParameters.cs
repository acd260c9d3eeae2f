/*
 * Carries what a catch-stats filter list is prepared with: header text, ids selected at start, the
 * options to show and the details command.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.CatchStats;
using MvvmCross.Commands;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.CatchStats.Helpers
{
    public class CatchStatsFilterComponentParameters
    {
        public string ListHeader { get; set; }
        public IEnumerable<string> InitialSelection { get; set; }
        public IReadOnlyList<CatchStatsModel> Options { get; set; }
        public IMvxCommand<IListItem> ShowDetailsCommand { get; set; }
    }
}
