/*
 * An empty list item that carries no data; its type alone identifies the row.
 */
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.ViewModels.Post.Items;

public class FishSpeciesRecognitionFooterListItem : IListItem
{
}
