using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Comments.Components
{
    /// <summary>
    /// A mention suggestions search: the term, and optionally the one entity type to look for.
    /// </summary>
    public class SuggestionsSearchArgs : SearchArgs
    {
        public EntityType? EntityType { get; set; }
    }
}
