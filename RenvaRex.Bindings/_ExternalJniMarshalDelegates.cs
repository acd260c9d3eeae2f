internal delegate void _JniMarshal_PPI_V (nint __this, nint p0, int p1);

internal delegate void _JniMarshal_PPZ_V (nint __this, nint p0, bool p1);

internal delegate void _JniMarshal_PP_V (nint __this, nint p0);

internal delegate int _JniMarshal_PP_I (nint __this, nint p0);

internal delegate nint _JniMarshal_PP_L (nint __this, nint p0);

/// <summary>
/// Used by both zoom getters: environment and object handle in, float out.
/// </summary>
internal delegate float _JniMarshal_PP_F (nint __this, nint p0);

internal delegate bool _JniMarshal_PP_Z (nint __this, nint p0);

internal delegate void _JniMarshal_PPL_V (nint __this, nint p0, nint p1);

internal delegate nint _JniMarshal_PPL_L (nint __this, nint p0, nint p1);

internal delegate void _JniMarshal_PPLZ_V (nint __this, nint p0, nint p1, bool p2);

internal delegate void _JniMarshal_PPLI_V (nint __this, nint p0, nint p1, int p2);

internal delegate void _JniMarshal_PPLL_V (nint __this, nint p0, nint p1, nint p2);

internal delegate nint _JniMarshal_PPLL_L (nint __this, nint p0, nint p1, nint p2);

internal delegate double _JniMarshal_PPL_D (nint __this, nint p0, nint p1);

internal delegate void _JniMarshal_PPDL_V (nint __this, nint p0, double p1, nint p2);

internal delegate void _JniMarshal_PPLD_V (nint __this, nint p0, nint p1, double p2);

internal delegate void _JniMarshal_PPLLZ_V (nint __this, nint p0, nint p1, nint p2, bool p3);

internal delegate void _JniMarshal_PPLLL_V (nint __this, nint p0, nint p1, nint p2, nint p3);
