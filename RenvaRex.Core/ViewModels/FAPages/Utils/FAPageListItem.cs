/*
 * A bindable row for a page list. Name, ProfilePhoto and Subtitle raise change notifications
 * through SetProperty, so a bound view refreshes when they are set on a shown row.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FAPages.Utils
{
    /// <summary>
    /// A row of a page list.
    /// </summary>
    public class FAPageListItem : MvxNotifyPropertyChanged, IListItem, IId
    {
        private string _name;
        private Media _profilePhoto;
        private string _subtitle;

        /// <summary>
        /// Id raises no notification, so changing it on a shown row does not update the view.
        /// </summary>
        public string Id { get; set; }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public Media ProfilePhoto
        {
            get => _profilePhoto;
            set => SetProperty(ref _profilePhoto, value);
        }

        public string Subtitle
        {
            get => _subtitle;
            set => SetProperty(ref _subtitle, value);
        }
    }
}
