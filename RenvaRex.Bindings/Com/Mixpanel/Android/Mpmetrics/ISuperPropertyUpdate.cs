using Android.Runtime;

namespace Com.Mixpanel.Android.Mpmetrics;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='SuperPropertyUpdate']"
[Register ("com/mixpanel/android/mpmetrics/SuperPropertyUpdate", "", "Com.Mixpanel.Android.Mpmetrics.ISuperPropertyUpdateInvoker")]
public interface ISuperPropertyUpdate : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable
{
	// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/interface[@name='SuperPropertyUpdate']/method[@name='update' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
	[Register ("update", "(Lorg/json/JSONObject;)Lorg/json/JSONObject;", "GetUpdate_Lorg_json_JSONObject_Handler:Com.Mixpanel.Android.Mpmetrics.ISuperPropertyUpdateInvoker, RenvaRex.Core.Kotlin")]
	global::Org.Json.JSONObject? Update (global::Org.Json.JSONObject? p0);
}
