/*
 * Receives playback signals, namely a nullable keep-up prediction with the indicated bitrate and a
 * waiting-to-play flag. It exposes a low-quality video switch and a preferred initial peak
 * bitrate.
 */
namespace RenvaRex.Core.Services.Imaging.MediaQuality;

public interface IVideoNetworkConditionService
{
    bool ShouldIncludeLowQualityVideo { get; }

    double PreferredInitialPeakBitRate { get; }

    void SetBitrateAndPrediction(bool? playbackLikelyToKeepUp, double indicatedBitrate);

    void SetIsWaitingToPlay(bool isWaitingToPlay);
}
