/*
 * A mutable holder for two map endpoints, their drawn polyline and a distance, none set by the
 * constructor.
 */
namespace RenvaRex.Droid.Controls.Maps
{
    public class Line
    {
        public Android.Gms.Maps.Model.LatLng StartPoint;
        public Android.Gms.Maps.Model.LatLng EndPoint;
        public Android.Gms.Maps.Model.Polyline Polyline;
        public double Distance;

        public Line()
        {
        }
    }
}
