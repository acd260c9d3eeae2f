using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='MapAccessTokenRequestListener']"
[Register ("com/renvarex/ralvatix/ui/maps/MapAccessTokenRequestListener", "", "RenvaRex.Core.Kotlin.UI.Maps.IMapAccessTokenRequestListenerInvoker")]
public interface IMapAccessTokenRequestListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='MapAccessTokenRequestListener']/method[@name='requestToken' and count(parameter)=0]"
	[Register ("requestToken", "()V", "GetRequestTokenHandler:RenvaRex.Core.Kotlin.UI.Maps.IMapAccessTokenRequestListenerInvoker, RenvaRex.Core.Kotlin")]
	void RequestToken ();

}
