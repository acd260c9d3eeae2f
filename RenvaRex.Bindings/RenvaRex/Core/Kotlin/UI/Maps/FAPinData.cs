using System;
using Android.Runtime;

namespace RenvaRex.Core.Kotlin.UI.Maps;

/// <summary>
/// The pin that the map reports to the entity-selected listener.
/// </summary>
[global::Android.Runtime.Register ("com/renvarex/ralvatix/ui/maps/FAPinData", DoNotGenerateAcw=true)]
public sealed class FAPinData : global::Java.Lang.Object {

	internal FAPinData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
}
