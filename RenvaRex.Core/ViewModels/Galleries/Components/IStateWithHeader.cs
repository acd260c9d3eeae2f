/*
 * A turn state that also holds the title of the current section header.
 */
using RenvaRex.Core.Services.Timers;

namespace RenvaRex.Core.ViewModels.Galleries.Components;

public interface IStateWithHeader : ITurnState
{
    string CurrentSectionHeaderTitle { get; set; }
}
