using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='FollowingPuckListener']"
[Register ("com/renvarex/ralvatix/ui/maps/FollowingPuckListener", "", "RenvaRex.Core.Kotlin.UI.Maps.IFollowingPuckListenerInvoker")]
public interface IFollowingPuckListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='FollowingPuckListener']/method[@name='followingChanged' and count(parameter)=1 and parameter[1][@type='boolean']]"
	[Register ("followingChanged", "(Z)V", "GetFollowingChanged_ZHandler:RenvaRex.Core.Kotlin.UI.Maps.IFollowingPuckListenerInvoker, RenvaRex.Core.Kotlin")]
	void FollowingChanged (bool p0);

}
