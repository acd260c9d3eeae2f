using System.Windows.Input;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Data
{
    /// <summary>
    /// A search result row: the entity it came from, a photo, a subtitle, up to four icon tags and
    /// a rating.
    /// </summary>
    public class GlobalSearchListItemViewModel : IListItem, IId, IEntityType, ITwoLinesListItem
    {
        public string Id { get; set; }

        public AttributedText Name { get; set; }

        public EntityType Type { get; set; }

        public string Subtitle { get; set; }

        public Media Photo { get; set; }

        /// <summary>
        /// The entity this row stands for, handed on when the row is picked.
        /// </summary>
        public IReadonlyEntity SourceItem { get; set; }

        public string Tag1Text { get; set; }
        public Media Tag1Photo { get; set; }
        public string Tag2Text { get; set; }
        public Media Tag2Photo { get; set; }
        public string Tag3Text { get; set; }
        public Media Tag3Photo { get; set; }
        public string Tag4Text { get; set; }
        public Media Tag4Photo { get; set; }

        public string Rating { get; set; }
        public string RatingCount { get; set; }

        public ICommand ItemSelectedCommand { get; set; }

        public ICommand ShowDetailsCommand { get; set; }
    }
}
