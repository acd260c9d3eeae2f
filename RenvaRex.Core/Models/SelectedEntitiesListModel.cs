namespace RenvaRex.Core.Models
{
    using MvvmCross.Commands;
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// One chip of a selected entities list: its title, an optional image and the command that
    /// removes it (called with the row itself).
    /// </summary>
    public class SelectedEntitiesListModel
    {
        public string Title { get; set; }

        public Media Image { get; set; }

        public IMvxCommand<SelectedEntitiesListModel> RemoveCommand { get; set; }
    }
}
