using System;
using Android.App;
using Android.Content;
using Android.Hardware;
using Android.Runtime;
using Java.Lang;

namespace RenvaRex.Droid.Utilities.Compass
{
    /// <summary>
    /// Forwards both accelerometer and magnetometer readings through one event; subscribers must
    /// check the event's sensor type to tell them apart.
    /// </summary>
    public class SensorListener : Java.Lang.Object, ISensorEventListener
    {
        private SensorManager _sensorManager;
        private Sensor _accelerometer;
        private Sensor _magnetometer;

        public event EventHandler<SensorEvent> SensorChanged;

        /// <summary>
        /// Safe to call repeatedly: each field is only looked up while still null, and a missing
        /// context leaves everything unset.
        /// </summary>
        public void Init()
        {
            Context context = Application.Context;
            if (context == null) return;

            if (_sensorManager == null)
                _sensorManager = context.GetSystemService(Context.SensorService) as SensorManager;
            
            // GetDefaultSensor may return null on devices lacking that sensor, and a null manager
            // leaves both sensors null.
            if (_accelerometer == null)
                _accelerometer = _sensorManager?.GetDefaultSensor(SensorType.Accelerometer);
            
            if (_magnetometer == null)
                _magnetometer = _sensorManager?.GetDefaultSensor(SensorType.MagneticField);
        }

        /// <summary>
        /// Init must run first; with a null manager this throws, and Stop only unregisters sensors
        /// that were found.
        /// </summary>
        public void Start(SensorDelay delay)
        {
            _sensorManager.RegisterListener(this, _accelerometer, delay);
            _sensorManager.RegisterListener(this, _magnetometer, delay);
        }

        /// <summary>
        /// Can be called without a prior Start and after Dispose, since the manager and sensors are
        /// null-checked.
        /// </summary>
        public void Stop()
        {
            if (_accelerometer != null)
            {
                _sensorManager?.UnregisterListener(this, _accelerometer);
            }
            if (_magnetometer != null)
            {
                _sensorManager?.UnregisterListener(this, _magnetometer);
            }
        }

        public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
        {
        }

        /// <summary>
        /// Raised on the sensor callback thread for every reading at the rate chosen in Start.
        /// </summary>
        public void OnSensorChanged(SensorEvent e)
        {
            SensorChanged?.Invoke(this, e);
        }

        #region IDisposable

        private bool _disposed;

        // The Dispose method calls the Dispose(Boolean) method and then
        // uses the SuppressFinalize method to instruct the garbage collection
        // system (GC) not to call the finalizer, because
        // this method performs all the necessary cleanup.
        public void Dispose()
        {
            // Dispose(true) is called. the true parameter indicating that the method is called directly or indirectly by a user’s code.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Use C# destructor syntax for finalization code.
        ~SensorListener()
        {
            // Dispose(false) is called, the false parameter indicating that the method is not called directly or indirectly by user code. 
            // Managed objects should not be disposed by finalizers because finalizers are implicitly non-deterministic.
            Dispose(false);
        }

        // Dispose(Boolean disposing) executes in two distinct scenarios
        // If disposing equals true, the method has been called directly or indirectly by a user’s code. Managed and unmanaged resources can be disposed.
        // If disposing equals false, the method has been called by the runtime from inside the finalizer and no managed references are left that can be disposed, only unmanaged resources can be disposed.
        public void Dispose(bool disposing)
        {
            // Guard makes repeated Dispose calls harmless.
            if (!_disposed)
            {
                // Nulling the fields also makes later Init calls look them up again.
                if (disposing)
                {
                    _sensorManager?.Dispose();
                    _sensorManager = null;

                    _accelerometer?.Dispose();
                    _accelerometer = null;
                    _magnetometer?.Dispose();
                    _magnetometer = null;
                }
                
                // Indicate that the instance has been disposed.
                _disposed = true;
            }
        }

        #endregion
    }
}
