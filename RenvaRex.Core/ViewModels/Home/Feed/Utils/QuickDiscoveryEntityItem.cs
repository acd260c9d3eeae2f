/*
 * Bindable entry for one entity in quick discovery, with a photo, name, type, VIP flag and
 * activity count; of its properties, only IsRead raises change notification.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Text;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class QuickDiscoveryEntityItem : MvxNotifyPropertyChanged, INamedEntity
    {
        private bool _isRead;

        public string Id { get; set; }
        
        public Media Photo { get; set; }
        
        public AttributedText Name { get; set; }
        
        public bool IsRecommendation { get; set; }

        public EntityType Type { get; set; }

        public bool IsRead
        {
            get => _isRead;
            set => SetProperty(ref _isRead, value);
        }

        public bool IsVIP { get; set; }

        public int ActivityCount { get; set; }

        /// <summary>
        /// Identity is Id alone, so hash-based lookups match entries by Id. A null Id hashes to 0
        /// and equals another entry whose Id is null.
        /// </summary>
        public override int GetHashCode()
        {
            return Id?.GetHashCode() ?? 0;
        }

        public override bool Equals(object obj)
        {
            // Subclass instances with the same Id also compare equal, because the as cast accepts
            // them.
            return (obj as QuickDiscoveryEntityItem)?.Id == Id;
        }
    }
}
