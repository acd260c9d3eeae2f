/*
 * Heading, speed and course state, with start and stop calls for the compass and follow-me.
 * TryStartFollowMe returns whether follow-me started.
 */
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components.Map;

public interface ISensorInformationViewModelComponent
{
    Heading Heading { get; set; }
    float Speed { get; set; }
    float Course { get; set; }
    void StartCompass();
    bool TryStartFollowMe();
    void StopCompass();
    void StopFollowMe();
}
