/*
 * Holds the text of the VIP membership card: four lines and two badge labels, which
 * MyMembershipVipCardViewModelBuilder fills in.
 */
namespace RenvaRex.Core.ViewModels.MyProfile.Data
{
    public class MyMembershipVipCardViewModel
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string Line4 { get; set; }
        public string Badge1 { get; set; }
        public string Badge2 { get; set; }
    }
}
