/*
 * A short list of an entity's media, with the count capped by the maxImages passed to Initialize,
 * a HasMedia flag and a selection command.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.CommunityFeedback;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback;

public interface IEntityMediaShortListViewModelComponent
{
    IList<Media> Media { get; }
    bool HasMedia { get; }

    IMvxCommand MediaSelectedCommand { get; }
    void Initialize(ICommunityMediaEntity entity, int maxImages);
    void ViewDestroy();
}
