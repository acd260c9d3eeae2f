/*
 * Feed item hosting quick discovery. It tracks loading, the selected entity type and its entities,
 * and whether any anglers, groups or pages exist. HasAnyEntity is derived from those three flags,
 * and each flag setter also announces HasAnyEntity so bindings to it stay current.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Common;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class QuickDiscoveryListItem : MvxNotifyPropertyChanged, IFAItem, IListItem, IFeedItem
    {
        /// <summary>
        /// Both loading flags start true, so a new item reads as loading until a caller clears
        /// them.
        /// </summary>
        private bool _showLoadingIndicator = true;
        private bool _isLoading = true;
        /// <summary>
        /// Null means no entity type is selected yet.
        /// </summary>
        private EntityType? _selectedEntityType;
        private bool _hasAnyAnglerEntity;
        private bool _hasAnyGroupEntity;
        private bool _hasAnyPageEntity;
        private string _impressionId;

        public string Id { get; set; }

        public bool ShowLoadingIndicator
        {
            get => _showLoadingIndicator;
            set => SetProperty(ref _showLoadingIndicator, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public EntityType? SelectedEntityType
        {
            get => _selectedEntityType;
            set => SetProperty(ref _selectedEntityType, value);
        }

        public string ImpressionId
        {
            get => _impressionId;
            set => SetProperty(ref _impressionId, value);
        }

        /// <summary>
        /// Starts as an empty collection, so it is not null unless a caller assigns null.
        /// </summary>
        public FAObservableCollection<QuickDiscoveryEntityItem> SelectedTypeEntities { get; set; } = [];

        public bool HasAnyAnglerEntity
        {
            get => _hasAnyAnglerEntity;
            set
            {
                SetProperty(ref _hasAnyAnglerEntity, value);
                // Raised after every set, even when the flag is unchanged, because HasAnyEntity
                // has no setter of its own to announce it.
                RaisePropertyChanged(() => HasAnyEntity);
            }
        }

        public bool HasAnyGroupEntity
        {
            get => _hasAnyGroupEntity;
            set
            {
                SetProperty(ref _hasAnyGroupEntity, value);
                // The same announcement as for anglers, so a group flag change also refreshes
                // HasAnyEntity.
                RaisePropertyChanged(() => HasAnyEntity);
            }
        }

        public bool HasAnyPageEntity
        {
            get => _hasAnyPageEntity;
            set
            {
                SetProperty(ref _hasAnyPageEntity, value);
                // Pages follow the same rule, keeping all three flags in step with HasAnyEntity.
                RaisePropertyChanged(() => HasAnyEntity);
            }
        }

        /// <summary>
        /// For example, anglers false, groups true and pages false gives true; all three false
        /// gives false.
        /// </summary>
        public bool HasAnyEntity => HasAnyAnglerEntity || HasAnyGroupEntity || HasAnyPageEntity;
    }
}
