// Binding glue that the Android binding build generates for each assembly (no Android build tasks here):
// the JNI marshal delegate shapes that this assembly's bindings cast their native callbacks to.

internal delegate nint _JniMarshal_PPILL_L (nint jnienv, nint klass, int p0, nint p1, nint p2);

internal delegate long _JniMarshal_PPI_J (nint jnienv, nint klass, int p0);

internal delegate nint _JniMarshal_PPI_L (nint jnienv, nint klass, int p0);

internal delegate int _JniMarshal_PP_I (nint jnienv, nint klass);

internal delegate nint _JniMarshal_PP_L (nint jnienv, nint klass);
