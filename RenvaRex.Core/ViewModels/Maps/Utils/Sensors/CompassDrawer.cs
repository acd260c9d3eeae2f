using System;

namespace RenvaRex.Core.ViewModels.Maps.Utils.Sensors
{
    /// <summary>
    /// Lays out a horizontal compass strip centred on the heading: a line every few degrees, a
    /// label on every labelled degree and the marker in the middle.
    /// </summary>
    public class CompassDrawer : ICompassDrawer
    {
        private const int LineStep = 5;
        private const int TextStep = 15;

        public int RangeDegrees { get; set; } = 90;

        public void Draw(
            Frame frame,
            float degrees,
            Action<int, float, float, float, Frame> drawDegreeLine,
            Action<int, float, float, Frame> drawDegreeText,
            Action<float, Frame> drawMarker)
        {
            float pixelsPerDegree = frame.Width / RangeDegrees;
            float start = degrees - RangeDegrees / 2f;
            int first = (int)Math.Ceiling(start / LineStep) * LineStep;

            for (int degree = first; degree <= start + RangeDegrees; degree += LineStep)
            {
                float x = (degree - start) * pixelsPerDegree;
                int normalized = ((degree % 360) + 360) % 360;
                bool labelled = normalized % TextStep == 0;
                float lineHeight = labelled ? frame.Height / 2 : frame.Height / 4;
                drawDegreeLine(normalized, x, frame.Height - lineHeight, frame.Height, frame);
                if (labelled)
                {
                    drawDegreeText(normalized, x, frame.Height / 4, frame);
                }
            }

            drawMarker(frame.Width / 2, frame);
        }

        /// <summary>
        /// The area drawn into.
        /// </summary>
        public class Frame
        {
            public float Width { get; set; }
            public float Height { get; set; }
        }
    }
}
