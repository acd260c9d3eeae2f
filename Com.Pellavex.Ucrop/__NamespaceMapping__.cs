// Binding glue that the Android binding build generates for each assembly (no Android build tasks here):
// the JNI marshal delegate shapes that this assembly's bindings cast their native callbacks to.

internal delegate float _JniMarshal_PP_F (nint jnienv, nint klass);

internal delegate nint _JniMarshal_PP_L (nint jnienv, nint klass);
