/*
 * Describes an aspect ratio that can be a single X:Y or a range from a portrait pair to a
 * landscape pair. AspectFor decides whether a media size must be constrained, and to which pair.
 * The X and Y setters write both pairs, and their getters prefer the portrait value.
 */
using RenvaRex.Core.Utilities.Imaging;
using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels.Medias;
public class AspectRatio
{
    public int? PortraitX { get; set; }
    public int? PortraitY { get; set; }
    public int? LandscapeX { get; set; }
    public int? LandscapeY { get; set; }

    [JsonIgnore]
    public int X
    {
        get => PortraitX ?? LandscapeX ?? 0;
        set => PortraitX = LandscapeX = value;
    }

    [JsonIgnore]
    public int Y
    {
        get => PortraitY ?? LandscapeY ?? 0;
        set => PortraitY = LandscapeY = value;
    }

    public float? PortraitRatio => (float?)PortraitX / PortraitY;
    public float? LandscapeRatio => (float?)LandscapeX / LandscapeY;

    public bool IsRange => PortraitX != LandscapeX || PortraitY != LandscapeY;
    public bool IsZero => X == 0 && Y == 0;

    public AspectRatio AspectFor(MediaSize mediaSize)
    {
        if (IsZero)
            return null;

        if (!IsRange)
            return this;

        // If either ratio is null, the comparison is false and a pair is picked. Example: with 4:5
        // (0.8) and 16:9 (about 1.78), an aspect of 1.0 is in range and returns null, while 0.5
        // returns 4:5.
        if (mediaSize.AspectRatio >= PortraitRatio && mediaSize.AspectRatio <= LandscapeRatio)
            return null;

        return mediaSize.AspectRatio < 1
            ? new AspectRatio { X = PortraitX ?? 0, Y = PortraitY ?? 0 }
            : new AspectRatio { X = LandscapeX ?? 0, Y = LandscapeY ?? 0 };
    }
}
