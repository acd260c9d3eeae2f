using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='EntitySelectedListener']"
[Register ("com/renvarex/ralvatix/ui/maps/EntitySelectedListener", "", "RenvaRex.Core.Kotlin.UI.Maps.IEntitySelectedListenerInvoker")]
public interface IEntitySelectedListener : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='EntitySelectedListener']/method[@name='entitySelected' and count(parameter)=1 and parameter[1][@type='com.renvarex.ralvatix.ui.maps.FAPinData']]"
	[Register ("entitySelected", "(Lcom/renvarex/ralvatix/ui/maps/FAPinData;)V", "GetEntitySelected_Lcom_renvarex_ralvatix_ui_maps_FAPinData_Handler:RenvaRex.Core.Kotlin.UI.Maps.IEntitySelectedListenerInvoker, RenvaRex.Core.Kotlin")]
	void EntitySelected (global::RenvaRex.Core.Kotlin.UI.Maps.FAPinData? p0);

}
