/*
 * Holds display data for one entity row and wraps a shared command, so running Action invokes that
 * command with this item.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Common
{
    public class SimpleEntityItem
    {
        public SimpleEntityItem(IMvxCommand<SimpleEntityItem> actionCommand)
        {
            // The lambda captures this, so every row passes itself to the same shared command.
            this.Action = new FAMvxCommand(() =>
            {
                actionCommand.Execute(this);
            });
        }
        public string Id { get; set; }
        public Media Photo { get; set; }
        public string Title { get; set; }
        public string ActionText { get; set; }
        public IMvxCommand Action { get; set; }
    }
}
