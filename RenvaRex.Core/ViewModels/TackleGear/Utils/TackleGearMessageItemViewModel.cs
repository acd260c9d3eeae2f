/*
 * Message row for tackle gear lists that carries text, an image and an optional category id. Only
 * the message can change later, through UpdateMessage.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils
{
    public class TackleGearMessageItemViewModel : MvxNotifyPropertyChanged, ITackleGearItemViewModel
    {
        public TackleGearMessageItemViewModel(string message, string image, int? categoryId, bool isImageBasedOnCategoryId)
        {
            Message = message;
            Image = image;
            CategoryId = categoryId;
            IsImageBasedOnCategoryId = isImageBasedOnCategoryId;
        }

        public string Message { get; private set; }

        public string Image { get; }

        public int? CategoryId { get; }

        public bool IsImageBasedOnCategoryId { get; set; }

        /// <summary>
        /// Message has a private setter that raises nothing, so this method is the only way to
        /// change it and notify bindings.
        /// </summary>
        public void UpdateMessage(string message)
        {
            Message = message;
            RaisePropertyChanged(() => Message);
        }
    }
}
