// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.VideoOptions.Builder.

namespace Android.Gms.Ads;

public sealed partial class VideoOptions
{
    public sealed class Builder : Java.Lang.Object
    {
        public Builder SetStartMuted(bool startMuted) => this;

        public Builder SetClickToExpandRequested(bool clickToExpandRequested) => this;

        public Builder SetCustomControlsRequested(bool customControlsRequested) => this;

        public VideoOptions Build() => new VideoOptions();
    }
}
