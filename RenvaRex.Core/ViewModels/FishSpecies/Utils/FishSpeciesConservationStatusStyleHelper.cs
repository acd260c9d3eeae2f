/*
 * Maps an IUCNStatus to the colors used when that status is shown as active: one for the circle
 * and one for its text. Both methods are plain switches, and any status without a case throws
 * NotImplementedException, so a new status value needs a case in each.
 */
using RenvaRex.Core.Models.FishSpecies;
using System;

namespace RenvaRex.Core.ViewModels.FishSpecies.Utils
{
    public static class FishSpeciesConservationStatusStyleHelper
    {
        public static System.Drawing.Color GetActiveCircleColorOf(IUCNStatus status)
        {
            switch (status)
            {
                // EW and EX share a black circle, as do DD and NE; NT and LC share the same color.
                case IUCNStatus.EW:
                case IUCNStatus.EX:
                    return System.Drawing.Color.Black;
                case IUCNStatus.CR:
                    return System.Drawing.Color.FromArgb(255, 204, 51, 51);
                case IUCNStatus.EN:
                    return System.Drawing.Color.FromArgb(255, 204, 102, 51);
                case IUCNStatus.VU:
                    return System.Drawing.Color.FromArgb(255, 204, 153, 0);
                case IUCNStatus.NT:
                    return System.Drawing.Color.FromArgb(255, 0, 102, 102);
                case IUCNStatus.LC:
                    return System.Drawing.Color.FromArgb(255, 0, 102, 102);
                case IUCNStatus.DD:
                case IUCNStatus.NE:
                    return System.Drawing.Color.Black;
                default:
                    throw new NotImplementedException("There is no color implemeneted for " + status.ToString());
            }
        }

        public static System.Drawing.Color GetActiveTextColorOf(IUCNStatus status)
        {
            // EX alone gets colored text, the same color as the CR circle; every other status gets
            // white, either opaque or partly transparent.
            switch (status)
            {
                case IUCNStatus.EX:
                    return System.Drawing.Color.FromArgb(255, 204, 51, 51);
                case IUCNStatus.LC:
                case IUCNStatus.EW:
                    return System.Drawing.Color.White;
                case IUCNStatus.NT:
                case IUCNStatus.EN:
                case IUCNStatus.CR:
                case IUCNStatus.VU:
                    // White with an alpha of 199 out of 255, so partly transparent.
                    return System.Drawing.Color.FromArgb(199, 255, 255, 255);
                case IUCNStatus.DD:
                case IUCNStatus.NE:
                    return System.Drawing.Color.White;
                default:
                    throw new NotImplementedException("There is no color implemeneted for " + status.ToString());
            }
        }
    }
}
