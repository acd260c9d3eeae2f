/*
 * One row in the membership list, with an id, title, subtitle and image, a HasAction flag that
 * starts true unless set, and a MaxLines value that starts at 0.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.MyProfile.Data
{
    public class MyMembershipItemViewModel : IListItem, IId
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public bool HasAction { get; set; } = true;
        public Media Image { get; set; }
        public int MaxLines { get; set; } = 0;
    }
}
