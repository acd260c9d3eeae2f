using MvvmCross.ViewModels;

namespace RenvaRex.Core.CustomMvx.ViewModels
{
    /// <summary>
    /// Asks the presenter to go back several screens at once, e.g. 1 pops back to the second
    /// screen down.
    /// </summary>
    public class DeepBackPresentationHint : MvxPresentationHint
    {
        public DeepBackPresentationHint(int depth)
        {
            Depth = depth;
        }

        public int Depth { get; }
    }
}
