using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='StyleLoadedListener']"
[Register ("com/renvarex/ralvatix/ui/maps/StyleLoadedListener", "", "RenvaRex.Core.Kotlin.UI.Maps.IStyleLoadedListenerInvoker")]
public interface IStyleLoadedListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='StyleLoadedListener']/method[@name='styleLoaded' and count(parameter)=0]"
	[Register ("styleLoaded", "()V", "GetStyleLoadedHandler:RenvaRex.Core.Kotlin.UI.Maps.IStyleLoadedListenerInvoker, RenvaRex.Core.Kotlin")]
	void StyleLoaded ();

}
