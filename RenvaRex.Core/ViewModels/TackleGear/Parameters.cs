using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    /// <summary>
    /// Navigation parameters of the tackle gear categories screen: whether it picks a category or
    /// browses.
    /// </summary>
    public class Parameters
    {
        public ListMode ListMode { get; set; }
    }
}
