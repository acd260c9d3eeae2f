using System.Globalization;
using System.Xml.Linq;
using RenvaRex.Core.Models.Waypoints;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.Waypoints.Utilities;

/// <summary>
/// Reads the waypoints (wpt elements) of a GPX file into import payloads: position, name,
/// description as notes and time as creation date. Each gets a new id.
/// </summary>
public static class GpxWaypointsReader
{
    /// <summary>
    /// A text that is no GPX, and points without a valid position, give no waypoints.
    /// </summary>
    public static IEnumerable<WaypointPostPayload> Read(string gpx)
    {
        if (string.IsNullOrWhiteSpace(gpx))
        {
            return Enumerable.Empty<WaypointPostPayload>();
        }

        XDocument document;
        try
        {
            document = XDocument.Parse(gpx);
        }
        catch (System.Xml.XmlException)
        {
            return Enumerable.Empty<WaypointPostPayload>();
        }

        return document.Descendants()
            .Where(e => e.Name.LocalName == "wpt")
            .Select(ToPayload)
            .Where(p => p != null)
            .ToList();
    }

    private static WaypointPostPayload ToPayload(XElement wpt)
    {
        if (!TryParse(wpt.Attribute("lat")?.Value, out var latitude) || latitude < -90 || latitude > 90
            || !TryParse(wpt.Attribute("lon")?.Value, out var longitude) || longitude < -180 || longitude > 180)
        {
            return null;
        }

        string child(string name) => wpt.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value?.Trim();

        var time = child("time");
        long? createDate = DateTimeOffset.TryParse(time, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date)
            ? date.ToUnixTimeSeconds()
            : null;

        return new WaypointPostPayload
        {
            Id = GuidHelpers.ToStringID(Guid.NewGuid()),
            Name = child("name"),
            Notes = child("desc") ?? child("cmt"),
            Latitude = latitude,
            Longitude = longitude,
            CreateDate = createDate,
        };
    }

    private static bool TryParse(string value, out double result)
        => double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
}
