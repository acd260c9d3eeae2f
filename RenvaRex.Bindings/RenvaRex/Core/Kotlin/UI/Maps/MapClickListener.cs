using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='MapClickListener']"
[Register ("com/renvarex/ralvatix/ui/maps/MapClickListener", "", "RenvaRex.Core.Kotlin.UI.Maps.IMapClickListenerInvoker")]
public interface IMapClickListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='MapClickListener']/method[@name='mapClick' and count(parameter)=1 and parameter[1][@type='com.renvarex.ralvatix.ui.maps.FAMapCoordinates']]"
	[Register ("mapClick", "(Lcom/renvarex/ralvatix/ui/maps/FAMapCoordinates;)V", "GetMapClick_Lcom_renvarex_ralvatix_ui_maps_FAMapCoordinates_Handler:RenvaRex.Core.Kotlin.UI.Maps.IMapClickListenerInvoker, RenvaRex.Core.Kotlin")]
	void MapClick (global::RenvaRex.Core.Kotlin.UI.Maps.FAMapCoordinates? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='MapClickListener']/method[@name='mapLongClick' and count(parameter)=1 and parameter[1][@type='com.renvarex.ralvatix.ui.maps.FAMapCoordinates']]"
	[Register ("mapLongClick", "(Lcom/renvarex/ralvatix/ui/maps/FAMapCoordinates;)V", "GetMapLongClick_Lcom_renvarex_ralvatix_ui_maps_FAMapCoordinates_Handler:RenvaRex.Core.Kotlin.UI.Maps.IMapClickListenerInvoker, RenvaRex.Core.Kotlin")]
	void MapLongClick (global::RenvaRex.Core.Kotlin.UI.Maps.FAMapCoordinates? p0);

}
