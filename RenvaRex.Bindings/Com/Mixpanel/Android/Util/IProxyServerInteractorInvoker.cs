/*
 * Declares the managed side of a Java interface, and the Register attribute ties the Java type
 * name to this interface and to the invoker type that carries calls across JNI. A Java caller
 * reads a map of string pairs through the property getter and passes a string and an int to
 * OnProxyResponse, which returns nothing.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Mixpanel.Android.Util;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.util']/interface[@name='ProxyServerInteractor']"
[Register ("com/mixpanel/android/util/ProxyServerInteractor", "", "Com.Mixpanel.Android.Util.IProxyServerInteractorInvoker")]
public interface IProxyServerInteractor : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

	/// <summary>
	/// The getter is bound to the Java getProxyRequestHeaders method, whose JNI signature takes no
	/// arguments and returns a java.util.Map; the result may be null.
	/// </summary>
	IDictionary<string, string>? ProxyRequestHeaders {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.util']/interface[@name='ProxyServerInteractor']/method[@name='getProxyRequestHeaders' and count(parameter)=0]"
		[Register ("getProxyRequestHeaders", "()Ljava/util/Map;", "GetGetProxyRequestHeadersHandler:Com.Mixpanel.Android.Util.IProxyServerInteractorInvoker, RenvaRex.Core.Kotlin")]
		get;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.util']/interface[@name='ProxyServerInteractor']/method[@name='onProxyResponse' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
	[Register ("onProxyResponse", "(Ljava/lang/String;I)V", "GetOnProxyResponse_Ljava_lang_String_IHandler:Com.Mixpanel.Android.Util.IProxyServerInteractorInvoker, RenvaRex.Core.Kotlin")]
	void OnProxyResponse (string? p0, int p1);

}
