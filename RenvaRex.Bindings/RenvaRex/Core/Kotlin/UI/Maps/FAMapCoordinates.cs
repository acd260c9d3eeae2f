using System;
using Android.Runtime;

namespace RenvaRex.Core.Kotlin.UI.Maps;

/// <summary>
/// A map position, as the map reports it to the camera, click and user-location listeners.
/// </summary>
[global::Android.Runtime.Register ("com/renvarex/ralvatix/ui/maps/FAMapCoordinates", DoNotGenerateAcw=true)]
public sealed class FAMapCoordinates : global::Java.Lang.Object {

	internal FAMapCoordinates (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
}
