/*
 * Row for a body of water, identified through IId, with its name plus its location and distance
 * already formatted as strings.
 */
namespace RenvaRex.Core.Lists.Items.Waters
{
    using RenvaRex.Core.Lists.Items.Common;
    using RenvaRex.Core.Models;
    using RenvaRex.Core.Models.BodyOfWater;
    using RenvaRex.Core.Models.Reviews;
    using RenvaRex.Core.Models.Text;
    
    public interface IBodyOfWaterListItem : IListItem, IId
    {
        AttributedText Name { get; }

        string LocationAsString { get; }

        string DistanceAsString { get; }
    }
}
