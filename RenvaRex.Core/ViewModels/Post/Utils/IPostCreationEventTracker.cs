/*
 * Tracks post creation analytics: the created post state and each catch log step. Some steps
 * report counts such as photos, videos or gear, and others report flags such as whether the
 * species was selected by AI.
 */
namespace RenvaRex.Core.ViewModels.Post.Utils;

public interface IPostCreationEventTracker
{
    void TrackPostCreated(IPostState state);
    void TrackCatchLogStarted(string source);
    void TrackCatchLogMedia(int photoCount, int videoCount);
    void TrackCatchLogDateTime();
    void TrackCatchLogPosition(string locationPrivacy);
    void TrackCatchLogPositionSearchUsed();
    void TrackCatchLogReportUnlabeledWater(bool skipped);
    void TrackCatchLogSelectFishSpecies(bool aiSelected);
    void TrackCatchLogAddMeasurements();
    void TrackCatchLogSelectGearUsed(int gearCount);
    void TrackCatchLogAddDetails(bool proStatsAdded);
}
