namespace RenvaRex.Core.Lists.Items.Common
{
    using System.Windows.Input;

    /// <summary>
    /// The <see cref="IListItem"/> does not suffixed with 'State' or 'Value' to better fit the MVVM Cross's 
    /// binding convention.
    /// </summary>
    public interface IFollowableListItem
    {
        /// <summary>
        /// Both members are read-only here; following changes go through ToggleFollowCommand.
        /// </summary>
        public bool IsFollowing { get; }

        public ICommand ToggleFollowCommand { get; }
    }
}
