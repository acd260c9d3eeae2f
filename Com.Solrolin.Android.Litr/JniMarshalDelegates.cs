/*
 * Declares delegate types for native callbacks: each takes a JNI environment pointer and a handle,
 * then pointer, int or long arguments, returning void or long.
 */
using System;

delegate void _JniMarshal_PPLLLLLLIL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, int p6, IntPtr p7);
delegate void _JniMarshal_PPLLLLLLLLLI_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6, IntPtr p7, IntPtr p8, int p9);
delegate long _JniMarshal_PPLLL_J (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2);
