namespace RenvaRex.Core.Lists.Items.Common
{
    /// <summary>
    /// A plain text row that can be ticked, such as a month in the catch date filter.
    /// </summary>
    public class SelectableTextListItem : MvxNotifyPropertyChanged, ISelectableListItem
    {
        public string Id { get; set; }
        public string Name { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsSelectionEnabled { get; set; } = true;
    }
}
