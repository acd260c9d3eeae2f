/*
 * Contract for impression debugging: a settable trace level, read-only sequences of diagnostic
 * logs and of tracked entity and media impressions, calls to trace, beep and track impressions,
 * and Clear.
 */
using RenvaRex.Core.Models.Imaging;
using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IImpressionsDebugger
    {
        TraceLevel TraceLevel { get; set; }
        IEnumerable<ImpressionsDiagnosticLog> DiagnosticLogs { get; }
        IEnumerable<IImpressionTrackableEntity> EntityImpressions { get; }
        /// <summary>
        /// Each element pairs a Media with an entity in a named tuple.
        /// </summary>
        IEnumerable<(Media media, IImpressionTrackableEntity entity)> MediaImpressions { get; }

        /// <summary>
        /// entity defaults to null, so a trace needs no entity.
        /// </summary>
        void TraceIfEnabled(string tag, string message, IImpressionTrackableEntity entity = null);

        void BeepIfEnabled();

        void TrackImpressionIfEnabled(IImpressionTrackableEntity entity);

        void TrackImpressionIfEnabled(Media media, IImpressionTrackableEntity entity);

        void Clear();
    }
}
