/*
 * Binds a Java interface that has one read-only string property, mapped to the Java getter getId,
 * so Java objects of that type can be used through this interface.
 */
using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='FAMapObject']"
[Register ("com/renvarex/ralvatix/ui/maps/FAMapObject", "", "RenvaRex.Core.Kotlin.UI.Maps.IFAMapObjectInvoker")]
public interface IFAMapObject : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

	/// <summary>
	/// May be null; the call goes through the handler named in Register, and the returned
	/// java.lang.String arrives as a managed string.
	/// </summary>
	string? Id {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps']/interface[@name='FAMapObject']/method[@name='getId' and count(parameter)=0]"
		[Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler:RenvaRex.Core.Kotlin.UI.Maps.IFAMapObjectInvoker, RenvaRex.Core.Kotlin")]
		get;
	}

}
