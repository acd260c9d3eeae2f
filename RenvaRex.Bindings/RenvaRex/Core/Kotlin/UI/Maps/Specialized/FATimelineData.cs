using System;
using Android.Runtime;

namespace RenvaRex.Core.Kotlin.UI.Maps.Specialized;

/// <summary>
/// The weather timeline position that the map reports to the timeline listener.
/// </summary>
[global::Android.Runtime.Register ("com/renvarex/ralvatix/ui/maps/specialized/FATimelineData", DoNotGenerateAcw=true)]
public sealed class FATimelineData : global::Java.Lang.Object {

	internal FATimelineData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
}
