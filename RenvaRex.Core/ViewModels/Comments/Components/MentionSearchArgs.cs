/*
 * Search arguments for mention lookups; adds nothing to SearchArgs.
 */
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Comments.Components
{
    public class MentionSearchArgs: SearchArgs
    {
    }
}
