/*
 * Messenger message that announces an action on a brand search item, carrying the item, its brand
 * type and the action, along with the sender handed to the base message.
 */
using RenvaRex.Core.Models.Brands;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Brands.Utils
{
    public class BrandMessage : MvxMessage
    {
        public BrandSearchItem Brand { get; }
        
        public BrandType BrandType { get; }

        public BrandMessageAction Action { get; }

        public BrandMessage(object sender, BrandSearchItem brand, BrandType brandType, BrandMessageAction action)
            : base(sender)
        {
            Brand = brand;
            BrandType = brandType;
            Action = action;
        }
    }
}
