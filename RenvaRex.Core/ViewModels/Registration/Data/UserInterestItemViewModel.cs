/*
 * Row state for one selectable onboarding option: display text, photo, selected and enabled flags,
 * and the command that toggles its selection.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Registration.Data;

public class UserInterestItemViewModel : IListItem
{
    public string Id { get; set; }
    public string Title { get; set; }
    public string Subtitle { get; set; }
    public Media Photo { get; set; }
    public bool IsSelected { get; set; }
    public bool IsEnabled { get; set; }
    public IMvxCommand ToggleSelectCommand { get; set; }
}
