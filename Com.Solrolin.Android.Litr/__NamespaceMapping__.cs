// Binding glue that the Android binding build generates for each assembly (no Android build tasks here):
// the JNI marshal delegate shapes that this assembly's bindings cast their native callbacks to.

internal delegate void _JniMarshal_PPIL_V (nint jnienv, nint klass, int p0, nint p1);

/// <summary>
/// Takes one int after the environment and class handles and returns an int.
/// </summary>
internal delegate int _JniMarshal_PPI_I (nint jnienv, nint klass, int p0);

/// <summary>
/// Takes the same int argument but returns a native handle (nint) instead of a value.
/// </summary>
internal delegate nint _JniMarshal_PPI_L (nint jnienv, nint klass, int p0);

internal delegate void _JniMarshal_PPI_V (nint jnienv, nint klass, int p0);

/// <summary>
/// Takes a single 64-bit argument and returns nothing.
/// </summary>
internal delegate void _JniMarshal_PPJ_V (nint jnienv, nint klass, long p0);

internal delegate void _JniMarshal_PPLI_V (nint jnienv, nint klass, nint p0, int p1);

internal delegate void _JniMarshal_PPLJ_V (nint jnienv, nint klass, nint p0, long p1);

/// <summary>
/// Takes three handles and a trailing int, and returns nothing.
/// </summary>
internal delegate void _JniMarshal_PPLLLI_V (nint jnienv, nint klass, nint p0, nint p1, nint p2, int p3);

/// <summary>
/// The widest shape here: seven handle arguments after the two leading ones, and no result.
/// </summary>
internal delegate void _JniMarshal_PPLLLLLLL_V (nint jnienv, nint klass, nint p0, nint p1, nint p2, nint p3, nint p4, nint p5, nint p6);

/// <summary>
/// Takes four handles and returns a 64-bit value.
/// </summary>
internal delegate long _JniMarshal_PPLLLL_J (nint jnienv, nint klass, nint p0, nint p1, nint p2, nint p3);

internal delegate void _JniMarshal_PPLLL_V (nint jnienv, nint klass, nint p0, nint p1, nint p2);

internal delegate long _JniMarshal_PPL_J (nint jnienv, nint klass, nint p0);

internal delegate nint _JniMarshal_PPL_L (nint jnienv, nint klass, nint p0);

internal delegate void _JniMarshal_PPL_V (nint jnienv, nint klass, nint p0);

/// <summary>
/// Takes nothing beyond the two leading handles and returns a long.
/// </summary>
internal delegate long _JniMarshal_PP_J (nint jnienv, nint klass);

internal delegate nint _JniMarshal_PP_L (nint jnienv, nint klass);

internal delegate void _JniMarshal_PP_V (nint jnienv, nint klass);

/// <summary>
/// Has the same empty argument list but returns a bool.
/// </summary>
internal delegate bool _JniMarshal_PP_Z (nint jnienv, nint klass);
