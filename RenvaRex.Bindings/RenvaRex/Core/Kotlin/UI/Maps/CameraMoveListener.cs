using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='CameraMoveListener']"
[Register ("com/renvarex/ralvatix/ui/maps/CameraMoveListener", "", "RenvaRex.Core.Kotlin.UI.Maps.ICameraMoveListenerInvoker")]
public interface ICameraMoveListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='CameraMoveListener']/method[@name='cameraIdle' and count(parameter)=1 and parameter[1][@type='com.renvarex.ralvatix.ui.maps.FAMapCoordinates']]"
	[Register ("cameraIdle", "(Lcom/renvarex/ralvatix/ui/maps/FAMapCoordinates;)V", "GetCameraIdle_Lcom_renvarex_ralvatix_ui_maps_FAMapCoordinates_Handler:RenvaRex.Core.Kotlin.UI.Maps.ICameraMoveListenerInvoker, RenvaRex.Core.Kotlin")]
	void CameraIdle (global::RenvaRex.Core.Kotlin.UI.Maps.FAMapCoordinates? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='CameraMoveListener']/method[@name='cameraMoving' and count(parameter)=1 and parameter[1][@type='com.renvarex.ralvatix.ui.maps.FAMapCoordinates']]"
	[Register ("cameraMoving", "(Lcom/renvarex/ralvatix/ui/maps/FAMapCoordinates;)V", "GetCameraMoving_Lcom_renvarex_ralvatix_ui_maps_FAMapCoordinates_Handler:RenvaRex.Core.Kotlin.UI.Maps.ICameraMoveListenerInvoker, RenvaRex.Core.Kotlin")]
	void CameraMoving (global::RenvaRex.Core.Kotlin.UI.Maps.FAMapCoordinates? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='CameraMoveListener']/method[@name='cameraStartedMoving' and count(parameter)=1 and parameter[1][@type='boolean']]"
	[Register ("cameraStartedMoving", "(Z)V", "GetCameraStartedMoving_ZHandler:RenvaRex.Core.Kotlin.UI.Maps.ICameraMoveListenerInvoker, RenvaRex.Core.Kotlin")]
	void CameraStartedMoving (bool p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='CameraMoveListener']/method[@name='userMovedMap' and count(parameter)=1 and parameter[1][@type='com.renvarex.ralvatix.ui.maps.FAMapCoordinates']]"
	[Register ("userMovedMap", "(Lcom/renvarex/ralvatix/ui/maps/FAMapCoordinates;)V", "GetUserMovedMap_Lcom_renvarex_ralvatix_ui_maps_FAMapCoordinates_Handler:RenvaRex.Core.Kotlin.UI.Maps.ICameraMoveListenerInvoker, RenvaRex.Core.Kotlin")]
	void UserMovedMap (global::RenvaRex.Core.Kotlin.UI.Maps.FAMapCoordinates? p0);

}
