using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='UserLocationUpdateListener']"
[Register ("com/renvarex/ralvatix/ui/maps/UserLocationUpdateListener", "", "RenvaRex.Core.Kotlin.UI.Maps.IUserLocationUpdateListenerInvoker")]
public interface IUserLocationUpdateListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='UserLocationUpdateListener']/method[@name='userLocationUpdated' and count(parameter)=1 and parameter[1][@type='com.renvarex.ralvatix.ui.maps.FAMapCoordinates']]"
	[Register ("userLocationUpdated", "(Lcom/renvarex/ralvatix/ui/maps/FAMapCoordinates;)V", "GetUserLocationUpdated_Lcom_renvarex_ralvatix_ui_maps_FAMapCoordinates_Handler:RenvaRex.Core.Kotlin.UI.Maps.IUserLocationUpdateListenerInvoker, RenvaRex.Core.Kotlin")]
	void UserLocationUpdated (global::RenvaRex.Core.Kotlin.UI.Maps.FAMapCoordinates? p0);

}
