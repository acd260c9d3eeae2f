/*
 * Selectable search tag with a fixed name and an optional entity type; only Selected can change,
 * and it notifies bindings when it does.
 */
using MvvmCross.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Search;

namespace RenvaRex.Core.ViewModels.Suggestions.Data
{
    public class SuggestionSearchTag : MvxNotifyPropertyChanged, ISearchTag
    {
        private bool _selected;

        public bool Selected
        {
            get => _selected;
            set => SetProperty(ref _selected, value);
        }
        public string Name { get; }
        public EntityType? EntityType { get; }

        public SuggestionSearchTag(string name, EntityType? entityType)
        {
            Name = name;
            EntityType = entityType;
        }
    }
}
