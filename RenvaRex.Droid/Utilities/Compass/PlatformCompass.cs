/*
 * Start hooks OnSensorChanged to the sensor listener, and each accelerometer or magnetometer event
 * replaces the stored reading for its sensor. Once both readings are present, every event turns
 * them into a rotation matrix and then an azimuth, and raises CompassChanged. The _started flag
 * keeps Start and Stop paired, so the handler is attached at most once. Start does not check
 * IsSupported itself. Dispose stops first, then disposes the listener.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Hardware;
using RenvaRex.Core.Utilities.Compass;

namespace RenvaRex.Droid.Utilities.Compass
{
    /// <summary>
    /// The compass from the accelerometer and the magnetometer: once both have given a reading,
    /// each new reading gives the heading from magnetic north (0 to 360 degrees), with the
    /// magnetometer's accuracy. A device without both sensors gives no readings.
    /// </summary>
    public class PlatformCompass : ICompass
    {
        /// <summary>
        /// _gravity and _geomagnetic hold the latest reading of each sensor. _accuracy changes only
        /// on magnetometer events, so accelerometer events reuse the last value, which is Low until
        /// then.
        /// </summary>
        private readonly SensorListener _sensorListener = new SensorListener();
        private float[] _gravity;
        private float[] _geomagnetic;
        private SensorAccuracy _accuracy = SensorAccuracy.Low;
        private bool _started;

        public event EventHandler<CompassChangedEventArgs> CompassChanged;

        public bool IsSupported
        {
            get
            {
                // If the service is missing, "as" leaves null and the property is false.
                var sensorManager = Application.Context.GetSystemService(Context.SensorService) as SensorManager;
                return sensorManager?.GetDefaultSensor(SensorType.Accelerometer) != null
                    && sensorManager.GetDefaultSensor(SensorType.MagneticField) != null;
            }
        }

        public void Start(SensorSpeed speed = SensorSpeed.Normal)
        {
            // A second Start without a Stop returns here, so CompassChanged is not raised twice
            // per reading.
            if (_started)
            {
                return;
            }

            _started = true;
            _sensorListener.Init();
            _sensorListener.SensorChanged += OnSensorChanged;
            _sensorListener.Start(ToSensorDelay(speed));
        }

        public void Stop()
        {
            if (!_started)
            {
                return;
            }

            _started = false;
            // The handler is detached before the listener stops, so no reading arrives after Stop.
            _sensorListener.SensorChanged -= OnSensorChanged;
            _sensorListener.Stop();
        }

        public void Dispose()
        {
            Stop();
            _sensorListener.Dispose();
        }

        private void OnSensorChanged(object sender, SensorEvent e)
        {
            // A null sensor gives a null type, which falls to default and is ignored.
            switch (e.Sensor?.Type)
            {
                case SensorType.Accelerometer:
                    // ToArray stores a copy of the event's values.
                    _gravity = e.Values.ToArray();
                    break;
                case SensorType.MagneticField:
                    _geomagnetic = e.Values.ToArray();
                    _accuracy = ToAccuracy(e.Accuracy);
                    break;
                default:
                    return;
            }

            if (_gravity == null || _geomagnetic == null)
            {
                return;
            }

            var rotation = new float[9];
            // GetRotationMatrix returns false when it cannot derive a matrix from the two
            // readings, and that reading then gives no heading.
            if (!SensorManager.GetRotationMatrix(rotation, null, _gravity, _geomagnetic))
            {
                return;
            }

            // The azimuth, the first orientation angle, runs from -180 to 180 degrees; -90 (west)
            // becomes 270.
            var orientation = SensorManager.GetOrientation(rotation, new float[3]);
            // orientation[0] is in radians. For example, 1.0 gives 57.3 + 360 = 417.3, and % 360
            // gives 57.3.
            var heading = (orientation[0] * 180.0 / Math.PI + 360.0) % 360.0;
            CompassChanged?.Invoke(this, new CompassChangedEventArgs(heading, _accuracy));
        }

        /// <summary>
        /// Normal and any unlisted speed map to SensorDelay.Normal.
        /// </summary>
        private static SensorDelay ToSensorDelay(SensorSpeed speed)
        {
            return speed switch
            {
                SensorSpeed.Fastest => SensorDelay.Fastest,
                SensorSpeed.Game => SensorDelay.Game,
                SensorSpeed.UI => SensorDelay.Ui,
                _ => SensorDelay.Normal
            };
        }

        private static SensorAccuracy ToAccuracy(SensorStatus status)
        {
            // Unreliable and no-contact statuses both count as Low.
            return status switch
            {
                SensorStatus.AccuracyHigh => SensorAccuracy.High,
                SensorStatus.AccuracyMedium => SensorAccuracy.Medium,
                _ => SensorAccuracy.Low
            };
        }
    }
}
