/*
 * Exposes the Java analytics client class com/mixpanel/android/mpmetrics/MixpanelAPI and its
 * nested People and Group interfaces to .NET through JNI. Each outgoing managed call turns its
 * arguments into JNI values: strings and collections become local references, and wrapped objects
 * pass their existing handles. It then invokes the Java method named by a "name.(descriptor)" key,
 * and finally frees the local references it made and keeps borrowed wrappers alive until the call
 * returns. The reverse path runs through the cached delegates and static n_ methods: when Java
 * calls a registered method on a managed subclass or interface implementation, the n_ method finds
 * the managed peer for the incoming handle and calls the virtual member, so overrides take part.
 * Calls on the outer class resolve through _members, which the static constructor sets up before
 * any member runs; the two invoker classes each keep their own table and wrap Java People or Group
 * objects that no managed type already backs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Mixpanel.Android.Mpmetrics;

/// <summary>
/// Mixpanel client interface.
/// <para>
/// Instances of this class are the primary means of interacting with Mixpanel Advanced Analytics and provide
/// an interface for all supported functionality. Instances are obtained through the GetInstance static accessors.
/// </para>
/// <para>
/// Events are recorded with Track and sent with Flush. People Analytics is available through People,
/// group analytics through GetGroup.
/// </para>
/// </summary>
[Register("com/mixpanel/android/mpmetrics/MixpanelAPI", DoNotGenerateAcw=true)]
public class MixpanelAPI : Java.Lang.Object
{
	/// <summary>
	/// Per-class JNI lookup table for the Java class: it holds the class reference and caches each
	/// method ID the first time its "name.(descriptor)" key is used. A key that does not match a
	/// real Java method therefore fails only when that member is called, not at build time.
	/// </summary>
	static readonly JniPeerMembers _members;

	/// <summary>
	/// JNI handle of the Java class, taken from the same table; `new` hides the inherited member of
	/// the same name so code in this type gets MixpanelAPI's class rather than the base class's.
	/// </summary>
	internal new static nint class_ref {
		get => _members.JniPeerType.PeerReference.Handle; }

	/// <summary>
	/// The runtime and the base class ask this property which table to use for calls on this
	/// object; returning _members ties every instance call to MixpanelAPI's Java methods.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get => _members; }

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override nint ThresholdClass {
		get => _members.JniPeerType.PeerReference.Handle; }

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get => _members.ManagedPeerType; }

	/// <summary>
	/// Only the runtime calls this, to wrap a Java object it already has a handle for. The transfer
	/// value decides whether the new wrapper takes over that JNI reference, as with the
	/// TransferLocalRef results of GetInstance, or leaves it with the caller.
	/// </summary>
	protected MixpanelAPI (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{}

	/// <summary>
	/// Cache for the marshalling delegate; it starts null and GetGetAnonymousIdHandler fills it on
	/// first request, so later registrations reuse the stored delegate.
	/// </summary>
	static Delegate? cb_getAnonymousId_GetAnonymousId_Ljava_lang_String_;
#pragma warning disable 0169
	/// <summary>
	/// The runtime finds this method by the name given in the getter's Register attribute when a
	/// managed subclass is registered with Java. The delegate shape PP_L (two pointers in, one
	/// object reference out) matches n_GetAnonymousId's (nint, nint) to nint signature.
	/// </summary>
	static Delegate GetGetAnonymousIdHandler ()
	{
		if (cb_getAnonymousId_GetAnonymousId_Ljava_lang_String_ is null)
			cb_getAnonymousId_GetAnonymousId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAnonymousId);
		return cb_getAnonymousId_GetAnonymousId_Ljava_lang_String_;
	}

	/// <summary>
	/// Runs when Java calls getAnonymousId on an object backed by a managed subclass. DoNotTransfer
	/// leaves the incoming this reference owned by JNI, and reading AnonymousId dispatches
	/// virtually, so an override's value is what Java receives.
	/// </summary>
	static nint n_GetAnonymousId (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// NewString hands back a fresh local reference as the JNI return value; Java receives it
		// from there, so it is not deleted here, unlike the argument strings in the outgoing
		// calls.
		return JNIEnv.NewString (__this.AnonymousId);
	}
#pragma warning restore 0169

	public virtual unsafe string? AnonymousId {
		// Binds this getter to getAnonymousId with descriptor ()Ljava/lang/String;, meaning no
		// arguments and a String result, and names the handler above; the name, descriptor and n_
		// method shape have to agree.
		[Register ("getAnonymousId", "()Ljava/lang/String;", "GetGetAnonymousIdHandler")]
		get {
			// The key is the Java method name, a dot, then its JNI descriptor; _members resolves
			// and caches the method ID from it.
			const string __id = "getAnonymousId.()Ljava/lang/String;";
			try {
				// InvokeVirtual calls use a normal virtual call on plain instances, but when the
				// object's type is a managed subclass they call this class's Java method
				// non-virtually, so the Java body runs instead of looping back into the override.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef gives the returned local reference to GetString, which reads
				// the text and releases the reference, so nothing is left to delete afterwards.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Cache for the delegate that lets Java reach an overridden DeviceInfo; filled lazily by the
	/// handler below.
	/// </summary>
	static Delegate? cb_getDeviceInfo_GetDeviceInfo_Ljava_util_Map_;
#pragma warning disable 0169
	static Delegate GetGetDeviceInfoHandler ()
	{
		if (cb_getDeviceInfo_GetDeviceInfo_Ljava_util_Map_ is null)
			cb_getDeviceInfo_GetDeviceInfo_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceInfo);
		return cb_getDeviceInfo_GetDeviceInfo_Ljava_util_Map_;
	}

	/// <summary>
	/// Java-to-managed path for getDeviceInfo: the managed dictionary the property returns is
	/// turned into a java.util.Map local reference by ToLocalJniHandle and passed back as the
	/// return value.
	/// </summary>
	static nint n_GetDeviceInfo (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JavaDictionary<string, string>.ToLocalJniHandle (__this.DeviceInfo);
	}
#pragma warning restore 0169

	public virtual unsafe global::System.Collections.Generic.IDictionary<string, string>? DeviceInfo {
		// The descriptor ()Ljava/util/Map; carries no type arguments, so the string-to-string
		// element types are fixed only on the managed side.
		[Register ("getDeviceInfo", "()Ljava/util/Map;", "GetGetDeviceInfoHandler")]
		get {
			const string __id = "getDeviceInfo.()Ljava/util/Map;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// FromJniHandle with TransferLocalRef takes over the Map reference that
				// getDeviceInfo returned and presents it as IDictionary<string, string>.
				return JavaDictionary<string, string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Delegate cache for the distinct-id getter; IPeopleInvoker has its own field of the same name
	/// for People.getDistinctId, and the two do not share state.
	/// </summary>
	static Delegate? cb_getDistinctId_GetDistinctId_Ljava_lang_String_;
#pragma warning disable 0169
	static Delegate GetGetDistinctIdHandler ()
	{
		if (cb_getDistinctId_GetDistinctId_Ljava_lang_String_ is null)
			cb_getDistinctId_GetDistinctId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDistinctId);
		return cb_getDistinctId_GetDistinctId_Ljava_lang_String_;
	}

	/// <summary>
	/// Same shape as n_GetAnonymousId: a virtual read of DistinctId, converted to a new Java string
	/// local reference for the return value.
	/// </summary>
	static nint n_GetDistinctId (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.NewString (__this.DistinctId);
	}
#pragma warning restore 0169

	public virtual unsafe string? DistinctId {
		[Register ("getDistinctId", "()Ljava/lang/String;", "GetGetDistinctIdHandler")]
		get {
			// Both MixpanelAPI and People expose getDistinctId with the same descriptor. This key
			// is resolved against MixpanelAPI's class through _members, so it calls the client's
			// method, not People's.
			const string __id = "getDistinctId.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Cache for the getter delegate; the setter has its own cache and handler because Java sees
	/// getFlushBatchSize and setFlushBatchSize as two separate methods.
	/// </summary>
	static Delegate? cb_getFlushBatchSize_GetFlushBatchSize_I;
#pragma warning disable 0169
	/// <summary>
	/// PP_I marks a JNI int return, matching n_GetFlushBatchSize's int result.
	/// </summary>
	static Delegate GetGetFlushBatchSizeHandler ()
	{
		if (cb_getFlushBatchSize_GetFlushBatchSize_I is null)
			cb_getFlushBatchSize_GetFlushBatchSize_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetFlushBatchSize);
		return cb_getFlushBatchSize_GetFlushBatchSize_I;
	}

	/// <summary>
	/// Hands the overridden getter's int straight back to Java; primitive values need no reference
	/// management.
	/// </summary>
	static int n_GetFlushBatchSize (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.FlushBatchSize;
	}
#pragma warning restore 0169

	static Delegate? cb_setFlushBatchSize_SetFlushBatchSize_I_V;
#pragma warning disable 0169
	/// <summary>
	/// PPI_V means env and this pointers, one int argument and a void result, which is the shape of
	/// n_SetFlushBatchSize_I.
	/// </summary>
	static Delegate GetSetFlushBatchSize_IHandler ()
	{
		if (cb_setFlushBatchSize_SetFlushBatchSize_I_V is null)
			cb_setFlushBatchSize_SetFlushBatchSize_I_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFlushBatchSize_I);
		return cb_setFlushBatchSize_SetFlushBatchSize_I_V;
	}

	/// <summary>
	/// Runs when Java calls setFlushBatchSize on a managed subclass; the int arrives by value and
	/// goes through the virtual setter, so an override of the setter sees it.
	/// </summary>
	static void n_SetFlushBatchSize_I (nint jnienv, nint native__this, int flushBatchSize)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.FlushBatchSize = flushBatchSize;
	}
#pragma warning restore 0169

	/// <summary>
	/// One .NET property maps two Java methods: each accessor carries its own Register attribute
	/// and handler, so a subclass can override either accessor on its own.
	/// </summary>
	public virtual unsafe int FlushBatchSize {
		[Register ("getFlushBatchSize", "()I", "GetGetFlushBatchSizeHandler")]
		get {
			const string __id = "getFlushBatchSize.()I";
			try {
				// InvokeVirtualInt32Method returns the JNI int as a .NET int directly, so no
				// conversion or cleanup follows.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Descriptor (I)V: one int parameter, void return.
		[Register ("setFlushBatchSize", "(I)V", "GetSetFlushBatchSize_IHandler")]
		set {
			const string __id = "setFlushBatchSize.(I)V";
			try {
				// stackalloc puts the one-slot argument buffer on the stack for the length of the
				// call, which is why the accessor is marked unsafe.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}
	}

	/// <summary>
	/// Delegate cache for the opt-out query, filled lazily by the handler below.
	/// </summary>
	static Delegate? cb_hasOptedOutTracking_HasOptedOutTracking_Z;
#pragma warning disable 0169
	static Delegate GetHasOptedOutTrackingHandler ()
	{
		if (cb_hasOptedOutTracking_HasOptedOutTracking_Z is null)
			cb_hasOptedOutTracking_HasOptedOutTracking_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasOptedOutTracking);
		return cb_hasOptedOutTracking_HasOptedOutTracking_Z;
	}

	/// <summary>
	/// Returns the overridden property's bool to Java as a JNI boolean.
	/// </summary>
	static bool n_HasOptedOutTracking (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.HasOptedOutTracking;
	}
#pragma warning restore 0169

	/// <summary>
	/// Read-only here; the tracking state is changed through the OptOutTracking and OptInTracking
	/// methods bound further down.
	/// </summary>
	public virtual unsafe bool HasOptedOutTracking {
		[Register ("hasOptedOutTracking", "()Z", "GetHasOptedOutTrackingHandler")]
		get {
			const string __id = "hasOptedOutTracking.()Z";
			try {
				// Z in the descriptor is JNI's boolean type; InvokeVirtualBooleanMethod returns it
				// as a .NET bool.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	/// <summary>
	/// Delegate cache for the foreground query, filled on first request.
	/// </summary>
	static Delegate? cb_isAppInForeground_IsAppInForeground_Z;
#pragma warning disable 0169
	static Delegate GetIsAppInForegroundHandler ()
	{
		if (cb_isAppInForeground_IsAppInForeground_Z is null)
			cb_isAppInForeground_IsAppInForeground_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAppInForeground);
		return cb_isAppInForeground_IsAppInForeground_Z;
	}

	/// <summary>
	/// Bridges Java's isAppInForeground to an override of IsAppInForeground on a managed subclass.
	/// </summary>
	static bool n_IsAppInForeground (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.IsAppInForeground;
	}
#pragma warning restore 0169

	public virtual unsafe bool IsAppInForeground {
		[Register ("isAppInForeground", "()Z", "GetIsAppInForegroundHandler")]
		get {
			// For boolean getters the Java name starts with is rather than get, and the key must
			// use that exact name.
			const string __id = "isAppInForeground.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	/// <summary>
	/// Cache for the database-limit getter delegate; its setter counterpart is cached separately
	/// below.
	/// </summary>
	static Delegate? cb_getMaximumDatabaseLimit_GetMaximumDatabaseLimit_I;
#pragma warning disable 0169
	static Delegate GetGetMaximumDatabaseLimitHandler ()
	{
		if (cb_getMaximumDatabaseLimit_GetMaximumDatabaseLimit_I is null)
			cb_getMaximumDatabaseLimit_GetMaximumDatabaseLimit_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMaximumDatabaseLimit);
		return cb_getMaximumDatabaseLimit_GetMaximumDatabaseLimit_I;
	}

	static int n_GetMaximumDatabaseLimit (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Returns the overridden getter's int to Java unchanged.
		return __this.MaximumDatabaseLimit;
	}
#pragma warning restore 0169

	/// <summary>
	/// Delegate cache for setMaximumDatabaseLimit, filled by the handler below on first request.
	/// </summary>
	static Delegate? cb_setMaximumDatabaseLimit_SetMaximumDatabaseLimit_I_V;
#pragma warning disable 0169
	static Delegate GetSetMaximumDatabaseLimit_IHandler ()
	{
		if (cb_setMaximumDatabaseLimit_SetMaximumDatabaseLimit_I_V is null)
			cb_setMaximumDatabaseLimit_SetMaximumDatabaseLimit_I_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMaximumDatabaseLimit_I);
		return cb_setMaximumDatabaseLimit_SetMaximumDatabaseLimit_I_V;
	}

	/// <summary>
	/// Passes the int Java sent to the virtual setter, so a subclass's setter override receives it.
	/// </summary>
	static void n_SetMaximumDatabaseLimit_I (nint jnienv, nint native__this, int maximumDatabaseLimit)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.MaximumDatabaseLimit = maximumDatabaseLimit;
	}
#pragma warning restore 0169

	/// <summary>
	/// Getter and setter each call their own Java method; the property has no managed backing
	/// field, so every read is a fresh JNI call.
	/// </summary>
	public virtual unsafe int MaximumDatabaseLimit {
		[Register ("getMaximumDatabaseLimit", "()I", "GetGetMaximumDatabaseLimitHandler")]
		get {
			const string __id = "getMaximumDatabaseLimit.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		[Register ("setMaximumDatabaseLimit", "(I)V", "GetSetMaximumDatabaseLimit_IHandler")]
		set {
			const string __id = "setMaximumDatabaseLimit.(I)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// The int goes in as a jint, matching descriptor (I)V.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}
	}

	/// <summary>
	/// Delegate cache for getPeople; the long name encodes the Java return type MixpanelAPI$People.
	/// </summary>
	static Delegate? cb_getPeople_GetPeople_Lcom_mixpanel_android_mpmetrics_MixpanelAPI_People_;
#pragma warning disable 0169
	static Delegate GetGetPeopleHandler ()
	{
		if (cb_getPeople_GetPeople_Lcom_mixpanel_android_mpmetrics_MixpanelAPI_People_ is null)
			cb_getPeople_GetPeople_Lcom_mixpanel_android_mpmetrics_MixpanelAPI_People_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPeople);
		return cb_getPeople_GetPeople_Lcom_mixpanel_android_mpmetrics_MixpanelAPI_People_;
	}

	/// <summary>
	/// When a managed subclass overrides People, ToLocalJniHandle turns the returned IPeople into a
	/// local reference for Java; this works because IPeople extends IJavaObject, the type that
	/// overload accepts.
	/// </summary>
	static nint n_GetPeople (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.People);
	}
#pragma warning restore 0169

	public virtual unsafe global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople? People {
		// The $ in the descriptor marks People as a nested Java type of MixpanelAPI.
		[Register ("getPeople", "()Lcom/mixpanel/android/mpmetrics/MixpanelAPI$People;", "GetGetPeopleHandler")]
		get {
			const string __id = "getPeople.()Lcom/mixpanel/android/mpmetrics/MixpanelAPI$People;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject<IPeople> reuses the managed peer already registered for that Java
				// object if there is one; otherwise the runtime builds the IPeopleInvoker named in
				// IPeople's Register attribute to wrap it.
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Delegate cache for getSuperProperties, filled lazily.
	/// </summary>
	static Delegate? cb_getSuperProperties_GetSuperProperties_Lorg_json_JSONObject_;
#pragma warning disable 0169
	static Delegate GetGetSuperPropertiesHandler ()
	{
		if (cb_getSuperProperties_GetSuperProperties_Lorg_json_JSONObject_ is null)
			cb_getSuperProperties_GetSuperProperties_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSuperProperties);
		return cb_getSuperProperties_GetSuperProperties_Lorg_json_JSONObject_;
	}

	/// <summary>
	/// Converts an override's JSONObject wrapper back to a local reference for Java's return value.
	/// </summary>
	static nint n_GetSuperProperties (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.SuperProperties);
	}
#pragma warning restore 0169

	/// <summary>
	/// Returns a JSONObject wrapper, not parsed .NET data; reads and writes on it are calls into
	/// Java.
	/// </summary>
	public virtual unsafe global::Org.Json.JSONObject? SuperProperties {
		[Register ("getSuperProperties", "()Lorg/json/JSONObject;", "GetGetSuperPropertiesHandler")]
		get {
			const string __id = "getSuperProperties.()Lorg/json/JSONObject;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets the wrapper take over the returned reference, so it is not
				// deleted here.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Delegate cache for getTrackAutomaticEvents.
	/// </summary>
	static Delegate? cb_getTrackAutomaticEvents_GetTrackAutomaticEvents_Ljava_lang_Boolean_;
#pragma warning disable 0169
	static Delegate GetGetTrackAutomaticEventsHandler ()
	{
		if (cb_getTrackAutomaticEvents_GetTrackAutomaticEvents_Ljava_lang_Boolean_ is null)
			cb_getTrackAutomaticEvents_GetTrackAutomaticEvents_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTrackAutomaticEvents);
		return cb_getTrackAutomaticEvents_GetTrackAutomaticEvents_Ljava_lang_Boolean_;
	}

	/// <summary>
	/// The override's Java.Lang.Boolean wrapper is handed back to Java as a local reference to a
	/// java.lang.Boolean.
	/// </summary>
	static nint n_GetTrackAutomaticEvents (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.TrackAutomaticEvents);
	}
#pragma warning restore 0169

	/// <summary>
	/// Typed Java.Lang.Boolean rather than bool because the Java getter returns the boxed
	/// Ljava/lang/Boolean;, which is an object reference in JNI.
	/// </summary>
	public virtual unsafe global::Java.Lang.Boolean? TrackAutomaticEvents {
		[Register ("getTrackAutomaticEvents", "()Ljava/lang/Boolean;", "GetGetTrackAutomaticEventsHandler")]
		get {
			const string __id = "getTrackAutomaticEvents.()Ljava/lang/Boolean;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The result arrives as an object reference, so GetObject wraps it like any other
				// Java object.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Delegate cache for getUserId.
	/// </summary>
	static Delegate? cb_getUserId_GetUserId_Ljava_lang_String_;
#pragma warning disable 0169
	static Delegate GetGetUserIdHandler ()
	{
		if (cb_getUserId_GetUserId_Ljava_lang_String_ is null)
			cb_getUserId_GetUserId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUserId);
		return cb_getUserId_GetUserId_Ljava_lang_String_;
	}

	/// <summary>
	/// Lets Java reach a subclass's override of the protected UserId getter; the protected access
	/// applies only on the managed side.
	/// </summary>
	static nint n_GetUserId (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.NewString (__this.UserId);
	}
#pragma warning restore 0169

	/// <summary>
	/// Protected, so only MixpanelAPI and its subclasses can read it from .NET, while the Java
	/// method itself is called the same way as the public getters.
	/// </summary>
	protected virtual unsafe string? UserId {
		[Register ("getUserId", "()Ljava/lang/String;", "GetGetUserIdHandler")]
		get {
			const string __id = "getUserId.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Delegate cache for addGroup; the name encodes both parameter types and the void result.
	/// </summary>
	static Delegate? cb_addGroup_AddGroup_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
	/// <summary>
	/// PPLL_V means env and this pointers, two object references and a void result, matching the
	/// four nint parameters of the n_ method below.
	/// </summary>
	static Delegate GetAddGroup_Ljava_lang_String_Ljava_lang_Object_Handler ()
	{
		if (cb_addGroup_AddGroup_Ljava_lang_String_Ljava_lang_Object__V is null)
			cb_addGroup_AddGroup_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AddGroup_Ljava_lang_String_Ljava_lang_Object_);
		return cb_addGroup_AddGroup_Ljava_lang_String_Ljava_lang_Object__V;
	}

	/// <summary>
	/// Java-to-managed path for addGroup: both arguments arrive as references Java still owns, so
	/// they are read with DoNotTransfer and never deleted here.
	/// </summary>
	static void n_AddGroup_Ljava_lang_String_Ljava_lang_Object_ (nint jnienv, nint native__this, nint native_groupKey, nint native_groupID)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var groupKey = JNIEnv.GetString (native_groupKey, JniHandleOwnership.DoNotTransfer)!;
		// groupID comes in as a plain java.lang.Object, so the override sees whatever boxed Java
		// type was sent, for example a java.lang.Integer or a java.lang.String.
		var groupID = GetObject<global::Java.Lang.Object> (native_groupID, JniHandleOwnership.DoNotTransfer)!;
		__this.AddGroup (groupKey, groupID);
	}
#pragma warning restore 0169

	[Register ("addGroup", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetAddGroup_Ljava_lang_String_Ljava_lang_Object_Handler")]
	public virtual unsafe void AddGroup (string? groupKey, global::Java.Lang.Object? groupID)
	{
		// Descriptor (Ljava/lang/String;Ljava/lang/Object;)V: a String, then any Object, returning
		// void.
		const string __id = "addGroup.(Ljava/lang/String;Ljava/lang/Object;)V";
		// NewString creates a local reference that has to be freed in the finally block; local
		// references pile up until the thread returns to Java, and JNI limits how many can exist
		// at once.
		var native_groupKey = JNIEnv.NewString (groupKey);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_groupKey);
			// groupID's own handle is passed without making a new reference, so the wrapper has to
			// stay reachable until Java returns; a null groupID goes over as IntPtr.Zero, a JNI
			// null.
			__args [1] = new JniArgumentValue (groupID == null ? IntPtr.Zero : groupID.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			// Runs whether or not the Java call throws, so the string reference is released on
			// both paths.
			JNIEnv.DeleteLocalRef (native_groupKey);
			// KeepAlive stops the GC from collecting groupID, and with it the Java reference
			// behind the handle in __args[1], before the call above has finished.
			GC.KeepAlive (groupID);
		}
	}

	/// <summary>
	/// Delegate cache for alias.
	/// </summary>
	static Delegate? cb_alias_Alias_Ljava_lang_String_Ljava_lang_String__V;
#pragma warning disable 0169
	static Delegate GetAlias_Ljava_lang_String_Ljava_lang_String_Handler ()
	{
		if (cb_alias_Alias_Ljava_lang_String_Ljava_lang_String__V is null)
			cb_alias_Alias_Ljava_lang_String_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Alias_Ljava_lang_String_Ljava_lang_String_);
		return cb_alias_Alias_Ljava_lang_String_Ljava_lang_String__V;
	}

	/// <summary>
	/// Both strings arrive as Java-owned references; GetString with DoNotTransfer reads their text
	/// without releasing them.
	/// </summary>
	static void n_Alias_Ljava_lang_String_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_alias, nint native_distinct_id)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var alias = JNIEnv.GetString (native_alias, JniHandleOwnership.DoNotTransfer)!;
		var distinct_id = JNIEnv.GetString (native_distinct_id, JniHandleOwnership.DoNotTransfer)!;
		__this.Alias (alias, distinct_id);
	}
#pragma warning restore 0169

	/// <summary>
	/// The descriptor takes alias first, then distinct_id.
	/// </summary>
	[Register ("alias", "(Ljava/lang/String;Ljava/lang/String;)V", "GetAlias_Ljava_lang_String_Ljava_lang_String_Handler")]
	public virtual unsafe void Alias (string? alias, string? distinct_id)
	{
		const string __id = "alias.(Ljava/lang/String;Ljava/lang/String;)V";
		var native_alias = JNIEnv.NewString (alias);
		var native_distinct_id = JNIEnv.NewString (distinct_id);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_alias);
			// Both parameters are strings, so swapping __args[0] and __args[1] would still compile
			// and run but hand Java the two values the wrong way round.
			__args [1] = new JniArgumentValue (native_distinct_id);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			// Two strings mean two local references; each is deleted even if the call threw.
			JNIEnv.DeleteLocalRef (native_alias);
			JNIEnv.DeleteLocalRef (native_distinct_id);
		}
	}

	/// <summary>
	/// Delegate cache for clearSuperProperties.
	/// </summary>
	static Delegate? cb_clearSuperProperties_ClearSuperProperties_V;
#pragma warning disable 0169
	static Delegate GetClearSuperPropertiesHandler ()
	{
		if (cb_clearSuperProperties_ClearSuperProperties_V is null)
			cb_clearSuperProperties_ClearSuperProperties_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ClearSuperProperties);
		return cb_clearSuperProperties_ClearSuperProperties_V;
	}

	/// <summary>
	/// Routes Java's clearSuperProperties on a managed subclass to the virtual
	/// ClearSuperProperties.
	/// </summary>
	static void n_ClearSuperProperties (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.ClearSuperProperties ();
	}
#pragma warning restore 0169

	[Register ("clearSuperProperties", "()V", "GetClearSuperPropertiesHandler")]
	public virtual unsafe void ClearSuperProperties ()
	{
		const string __id = "clearSuperProperties.()V";
		try {
			// No arguments, so null is passed instead of an argument buffer.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		} finally {
		}
	}

	/// <summary>
	/// Delegate cache for clearTimedEvent(String).
	/// </summary>
	static Delegate? cb_clearTimedEvent_ClearTimedEvent_Ljava_lang_String__V;
#pragma warning disable 0169
	static Delegate GetClearTimedEvent_Ljava_lang_String_Handler ()
	{
		if (cb_clearTimedEvent_ClearTimedEvent_Ljava_lang_String__V is null)
			cb_clearTimedEvent_ClearTimedEvent_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ClearTimedEvent_Ljava_lang_String_);
		return cb_clearTimedEvent_ClearTimedEvent_Ljava_lang_String__V;
	}

	/// <summary>
	/// Reads the event name Java passed and forwards it to the virtual ClearTimedEvent.
	/// </summary>
	static void n_ClearTimedEvent_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_eventName)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer)!;
		__this.ClearTimedEvent (eventName);
	}
#pragma warning restore 0169

	[Register ("clearTimedEvent", "(Ljava/lang/String;)V", "GetClearTimedEvent_Ljava_lang_String_Handler")]
	public virtual unsafe void ClearTimedEvent (string? eventName)
	{
		const string __id = "clearTimedEvent.(Ljava/lang/String;)V";
		// The one local reference made here is freed in finally.
		var native_eventName = JNIEnv.NewString (eventName);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_eventName);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_eventName);
		}
	}

	/// <summary>
	/// Delegate cache for the no-argument clearTimedEvents; its single-name counterpart has a
	/// separate cache above.
	/// </summary>
	static Delegate? cb_clearTimedEvents_ClearTimedEvents_V;
#pragma warning disable 0169
	static Delegate GetClearTimedEventsHandler ()
	{
		if (cb_clearTimedEvents_ClearTimedEvents_V is null)
			cb_clearTimedEvents_ClearTimedEvents_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ClearTimedEvents);
		return cb_clearTimedEvents_ClearTimedEvents_V;
	}

	static void n_ClearTimedEvents (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Forwards Java's clearTimedEvents to the virtual ClearTimedEvents.
		__this.ClearTimedEvents ();
	}
#pragma warning restore 0169

	[Register ("clearTimedEvents", "()V", "GetClearTimedEventsHandler")]
	public virtual unsafe void ClearTimedEvents ()
	{
		const string __id = "clearTimedEvents.()V";
		try {
			// Parameterless call with a null argument pointer.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		} finally {
		}
	}

	/// <summary>
	/// Delegate cache for eventElapsedTime; the trailing D in the name is the double result.
	/// </summary>
	static Delegate? cb_eventElapsedTime_EventElapsedTime_Ljava_lang_String__D;
#pragma warning disable 0169
	static Delegate GetEventElapsedTime_Ljava_lang_String_Handler ()
	{
		if (cb_eventElapsedTime_EventElapsedTime_Ljava_lang_String__D is null)
			cb_eventElapsedTime_EventElapsedTime_Ljava_lang_String__D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_D) n_EventElapsedTime_Ljava_lang_String_);
		return cb_eventElapsedTime_EventElapsedTime_Ljava_lang_String__D;
	}

	/// <summary>
	/// The double the override returns goes back to Java unchanged; PPL_D means env and this, one
	/// object reference in, and a double out.
	/// </summary>
	static double n_EventElapsedTime_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_eventName)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer)!;
		var __ret = __this.EventElapsedTime (eventName);
		return __ret;
	}
#pragma warning restore 0169

	[Register ("eventElapsedTime", "(Ljava/lang/String;)D", "GetEventElapsedTime_Ljava_lang_String_Handler")]
	public virtual unsafe double EventElapsedTime (string? eventName)
	{
		// Descriptor (Ljava/lang/String;)D: one String argument, double result.
		const string __id = "eventElapsedTime.(Ljava/lang/String;)D";
		var native_eventName = JNIEnv.NewString (eventName);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_eventName);
			// The result is stored before finally runs, so the eventName reference is freed after
			// the value is taken and before it is returned.
			var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, __args);
			return __rm;
		} finally {
			JNIEnv.DeleteLocalRef (native_eventName);
		}
	}

	/// <summary>
	/// Delegate cache for flush.
	/// </summary>
	static Delegate? cb_flush_Flush_V;
#pragma warning disable 0169
	static Delegate GetFlushHandler ()
	{
		if (cb_flush_Flush_V is null)
			cb_flush_Flush_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Flush);
		return cb_flush_Flush_V;
	}

	/// <summary>
	/// Forwards Java's flush on a managed subclass to the virtual Flush.
	/// </summary>
	static void n_Flush (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.Flush ();
	}
#pragma warning restore 0169

	[Register ("flush", "()V", "GetFlushHandler")]
	public virtual unsafe void Flush ()
	{
		const string __id = "flush.()V";
		try {
			// No arguments; the call goes straight to Java's flush.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		} finally {
		}
	}

	/// <summary>
	/// Delegate cache for getGroup; the name encodes both parameters and the MixpanelAPI$Group
	/// result.
	/// </summary>
	static Delegate? cb_getGroup_GetGroup_Ljava_lang_String_Ljava_lang_Object__Lcom_mixpanel_android_mpmetrics_MixpanelAPI_Group_;
#pragma warning disable 0169
	static Delegate GetGetGroup_Ljava_lang_String_Ljava_lang_Object_Handler ()
	{
		if (cb_getGroup_GetGroup_Ljava_lang_String_Ljava_lang_Object__Lcom_mixpanel_android_mpmetrics_MixpanelAPI_Group_ is null)
			cb_getGroup_GetGroup_Ljava_lang_String_Ljava_lang_Object__Lcom_mixpanel_android_mpmetrics_MixpanelAPI_Group_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetGroup_Ljava_lang_String_Ljava_lang_Object_);
		return cb_getGroup_GetGroup_Ljava_lang_String_Ljava_lang_Object__Lcom_mixpanel_android_mpmetrics_MixpanelAPI_Group_;
	}

	/// <summary>
	/// PPLL_L means two object references in and one out; the IGroup the override returns goes back
	/// to Java through ToLocalJniHandle.
	/// </summary>
	static nint n_GetGroup_Ljava_lang_String_Ljava_lang_Object_ (nint jnienv, nint native__this, nint native_groupKey, nint native_groupID)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var groupKey = JNIEnv.GetString (native_groupKey, JniHandleOwnership.DoNotTransfer)!;
		var groupID = GetObject<global::Java.Lang.Object> (native_groupID, JniHandleOwnership.DoNotTransfer)!;
		// ToLocalJniHandle accepts the IGroup value because IGroup extends IJavaObject.
		var __ret = JNIEnv.ToLocalJniHandle (__this.GetGroup (groupKey, groupID));
		return __ret;
	}
#pragma warning restore 0169

	/// <summary>
	/// Returns the Group for the given key and id, typed as the IGroup interface.
	/// </summary>
	[Register ("getGroup", "(Ljava/lang/String;Ljava/lang/Object;)Lcom/mixpanel/android/mpmetrics/MixpanelAPI$Group;", "GetGetGroup_Ljava_lang_String_Ljava_lang_Object_Handler")]
	public virtual unsafe global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup? GetGroup (string? groupKey, global::Java.Lang.Object? groupID)
	{
		const string __id = "getGroup.(Ljava/lang/String;Ljava/lang/Object;)Lcom/mixpanel/android/mpmetrics/MixpanelAPI$Group;";
		var native_groupKey = JNIEnv.NewString (groupKey);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_groupKey);
			// The object argument is passed by its existing handle; groupID is kept alive in
			// finally.
			__args [1] = new JniArgumentValue (groupID == null ? IntPtr.Zero : groupID.Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// GetObject<IGroup> reuses a known peer for the returned object, or has the runtime
			// create the IGroupInvoker named on IGroup.
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_groupKey);
			GC.KeepAlive (groupID);
		}
	}

	/// <summary>
	/// Static Java methods cannot be overridden from .NET, so the handler string is empty and no
	/// GetInstance overload has a delegate cache or n_ method.
	/// </summary>
	[Register ("getInstance", "(Landroid/content/Context;Ljava/lang/String;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", "")]
	public static unsafe global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI? GetInstance (global::Android.Content.Context? context, string? token, bool optOutTrackingDefault)
	{
		// Only the token needs a new local reference; context and the booleans are passed without
		// one.
		var native_token = JNIEnv.NewString (token);
		try {
			var __args = stackalloc JniArgumentValue [3];
			// Context is cast to Java.Lang.Object to reach Handle; a null context goes over as a
			// JNI null and is not checked here.
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_token);
			// __args order follows the descriptor: slot 0 is context, 1 is token, 2 is
			// optOutTrackingDefault (Z).
			__args [2] = new JniArgumentValue (optOutTrackingDefault);
			// StaticMethods calls the method on the Java class itself; the full key is written
			// inline here rather than in an __id constant, in the same name.(descriptor) form.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;Ljava/lang/String;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", __args);
			// When Java returns an object the runtime already knows, GetObject gives back the
			// existing wrapper; otherwise it builds one through the protected (nint,
			// JniHandleOwnership) constructor with TransferLocalRef.
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_token);
			// Keeps the Context wrapper, whose handle was borrowed for __args[0], alive until the
			// static call has returned.
			GC.KeepAlive (context);
		}
	}

	/// <summary>
	/// Adds trackAutomaticEvents as a second boolean; in descriptor ZZ the first Z is
	/// optOutTrackingDefault and the second trackAutomaticEvents.
	/// </summary>
	[Register ("getInstance", "(Landroid/content/Context;Ljava/lang/String;ZZ)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", "")]
	public static unsafe global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI? GetInstance (global::Android.Content.Context? context, string? token, bool optOutTrackingDefault, bool trackAutomaticEvents)
	{
		var native_token = JNIEnv.NewString (token);
		try {
			var __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_token);
			__args [2] = new JniArgumentValue (optOutTrackingDefault);
			// Fourth slot, the second Z.
			__args [3] = new JniArgumentValue (trackAutomaticEvents);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;Ljava/lang/String;ZZ)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", __args);
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_token);
			GC.KeepAlive (context);
		}
	}

	/// <summary>
	/// Here instanceName sits between the two booleans, so the slots are 0 context, 1 token, 2
	/// optOutTrackingDefault, 3 instanceName and 4 trackAutomaticEvents, matching the
	/// ZLjava/lang/String;Z tail of the descriptor.
	/// </summary>
	[Register ("getInstance", "(Landroid/content/Context;Ljava/lang/String;ZLjava/lang/String;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", "")]
	public static unsafe global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI? GetInstance (global::Android.Content.Context? context, string? token, bool optOutTrackingDefault, string? instanceName, bool trackAutomaticEvents)
	{
		var native_token = JNIEnv.NewString (token);
		// A second local reference for instanceName, freed together with the token's in finally.
		var native_instanceName = JNIEnv.NewString (instanceName);
		try {
			var __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_token);
			__args [2] = new JniArgumentValue (optOutTrackingDefault);
			__args [3] = new JniArgumentValue (native_instanceName);
			__args [4] = new JniArgumentValue (trackAutomaticEvents);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;Ljava/lang/String;ZLjava/lang/String;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", __args);
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_token);
			JNIEnv.DeleteLocalRef (native_instanceName);
			GC.KeepAlive (context);
		}
	}

	/// <summary>
	/// Six slots in descriptor order: 0 context, 1 token, 2 optOutTrackingDefault, 3
	/// superProperties, 4 instanceName, 5 trackAutomaticEvents.
	/// </summary>
	[Register ("getInstance", "(Landroid/content/Context;Ljava/lang/String;ZLorg/json/JSONObject;Ljava/lang/String;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", "")]
	public static unsafe global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI? GetInstance (global::Android.Content.Context? context, string? token, bool optOutTrackingDefault, global::Org.Json.JSONObject? superProperties, string? instanceName, bool trackAutomaticEvents)
	{
		var native_token = JNIEnv.NewString (token);
		var native_instanceName = JNIEnv.NewString (instanceName);
		try {
			var __args = stackalloc JniArgumentValue [6];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_token);
			__args [2] = new JniArgumentValue (optOutTrackingDefault);
			// superProperties is a wrapper, so its handle is borrowed and the wrapper kept alive
			// in finally rather than deleted; only the two strings made in this method are
			// deleted.
			__args [3] = new JniArgumentValue (superProperties == null ? IntPtr.Zero : ((global::Java.Lang.Object) superProperties).Handle);
			__args [4] = new JniArgumentValue (native_instanceName);
			__args [5] = new JniArgumentValue (trackAutomaticEvents);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;Ljava/lang/String;ZLorg/json/JSONObject;Ljava/lang/String;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", __args);
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_token);
			JNIEnv.DeleteLocalRef (native_instanceName);
			GC.KeepAlive (context);
			// Both borrowed wrappers, context and superProperties, stay reachable until Java
			// returns.
			GC.KeepAlive (superProperties);
		}
	}

	/// <summary>
	/// This overload has the same parameter count as the (Context, string, bool, bool) one, but its
	/// third parameter is a string, so C# overload resolution picks it when an instance name is
	/// given. In the descriptor the string comes before the boolean.
	/// </summary>
	[Register ("getInstance", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", "")]
	public static unsafe global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI? GetInstance (global::Android.Content.Context? context, string? token, string? instanceName, bool optOutTrackingDefault)
	{
		var native_token = JNIEnv.NewString (token);
		var native_instanceName = JNIEnv.NewString (instanceName);
		try {
			var __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_token);
			__args [2] = new JniArgumentValue (native_instanceName);
			// Only one boolean here, last in the descriptor.
			__args [3] = new JniArgumentValue (optOutTrackingDefault);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", __args);
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_token);
			JNIEnv.DeleteLocalRef (native_instanceName);
			GC.KeepAlive (context);
		}
	}

	/// <summary>
	/// superProperties comes third and optOutTrackingDefault last here, the reverse of their
	/// positions in the six-argument overload.
	/// </summary>
	[Register ("getInstance", "(Landroid/content/Context;Ljava/lang/String;Lorg/json/JSONObject;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", "")]
	public static unsafe global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI? GetInstance (global::Android.Content.Context? context, string? token, global::Org.Json.JSONObject? superProperties, bool optOutTrackingDefault)
	{
		var native_token = JNIEnv.NewString (token);
		try {
			var __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_token);
			__args [2] = new JniArgumentValue (superProperties == null ? IntPtr.Zero : ((global::Java.Lang.Object) superProperties).Handle);
			__args [3] = new JniArgumentValue (optOutTrackingDefault);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;Ljava/lang/String;Lorg/json/JSONObject;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", __args);
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_token);
			GC.KeepAlive (context);
			GC.KeepAlive (superProperties);
		}
	}

	/// <summary>
	/// This overload has no opt-out flag; its one boolean is trackAutomaticEvents.
	/// </summary>
	[Register ("getInstance", "(Landroid/content/Context;Ljava/lang/String;Lorg/json/JSONObject;Ljava/lang/String;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", "")]
	public static unsafe global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI? GetInstance (global::Android.Content.Context? context, string? token, global::Org.Json.JSONObject? superProperties, string? instanceName, bool trackAutomaticEvents)
	{
		var native_token = JNIEnv.NewString (token);
		var native_instanceName = JNIEnv.NewString (instanceName);
		try {
			var __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue (native_token);
			__args [2] = new JniArgumentValue (superProperties == null ? IntPtr.Zero : ((global::Java.Lang.Object) superProperties).Handle);
			__args [3] = new JniArgumentValue (native_instanceName);
			// Slot 4 is the last argument, the Z at the end of the descriptor.
			__args [4] = new JniArgumentValue (trackAutomaticEvents);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;Ljava/lang/String;Lorg/json/JSONObject;Ljava/lang/String;Z)Lcom/mixpanel/android/mpmetrics/MixpanelAPI;", __args);
			return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_token);
			JNIEnv.DeleteLocalRef (native_instanceName);
			GC.KeepAlive (context);
			GC.KeepAlive (superProperties);
		}
	}

	/// <summary>
	/// Delegate cache for identify(String); identify(String, boolean) is a separate Java method
	/// with its own cache below.
	/// </summary>
	static Delegate? cb_identify_Identify_Ljava_lang_String__V;
#pragma warning disable 0169
	static Delegate GetIdentify_Ljava_lang_String_Handler ()
	{
		if (cb_identify_Identify_Ljava_lang_String__V is null)
			cb_identify_Identify_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Identify_Ljava_lang_String_);
		return cb_identify_Identify_Ljava_lang_String__V;
	}

	/// <summary>
	/// Forwards Java's one-argument identify to the virtual Identify(string).
	/// </summary>
	static void n_Identify_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_distinctId)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var distinctId = JNIEnv.GetString (native_distinctId, JniHandleOwnership.DoNotTransfer)!;
		__this.Identify (distinctId);
	}
#pragma warning restore 0169

	/// <summary>
	/// The key and descriptor pick the one-argument Java overload; the two Identify methods differ
	/// only in their descriptors.
	/// </summary>
	[Register ("identify", "(Ljava/lang/String;)V", "GetIdentify_Ljava_lang_String_Handler")]
	public virtual unsafe void Identify (string? distinctId)
	{
		const string __id = "identify.(Ljava/lang/String;)V";
		// Local reference, freed in finally.
		var native_distinctId = JNIEnv.NewString (distinctId);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_distinctId);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_distinctId);
		}
	}

	/// <summary>
	/// Delegate cache for identify(String, boolean); Z_V at the end stands for the boolean
	/// parameter and the void result.
	/// </summary>
	static Delegate? cb_identify_Identify_Ljava_lang_String_Z_V;
#pragma warning disable 0169
	static Delegate GetIdentify_Ljava_lang_String_ZHandler ()
	{
		if (cb_identify_Identify_Ljava_lang_String_Z_V is null)
			cb_identify_Identify_Ljava_lang_String_Z_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_Identify_Ljava_lang_String_Z);
		return cb_identify_Identify_Ljava_lang_String_Z_V;
	}

	/// <summary>
	/// PPLZ_V means env, this, a string reference and a boolean, with a void result; usePeople
	/// arrives already as a .NET bool.
	/// </summary>
	static void n_Identify_Ljava_lang_String_Z (nint jnienv, nint native__this, nint native_distinctId, bool usePeople)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var distinctId = JNIEnv.GetString (native_distinctId, JniHandleOwnership.DoNotTransfer)!;
		__this.Identify (distinctId, usePeople);
	}
#pragma warning restore 0169

	[Register ("identify", "(Ljava/lang/String;Z)V", "GetIdentify_Ljava_lang_String_ZHandler")]
	public virtual unsafe void Identify (string? distinctId, bool usePeople)
	{
		const string __id = "identify.(Ljava/lang/String;Z)V";
		var native_distinctId = JNIEnv.NewString (distinctId);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_distinctId);
			// usePeople goes second, as the Z after the String in the descriptor.
			__args [1] = new JniArgumentValue (usePeople);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_distinctId);
		}
	}

	/// <summary>
	/// Delegate cache for optInTracking with no arguments; each of the three overloads has its own
	/// cache.
	/// </summary>
	static Delegate? cb_optInTracking_OptInTracking_V;
#pragma warning disable 0169
	static Delegate GetOptInTrackingHandler ()
	{
		if (cb_optInTracking_OptInTracking_V is null)
			cb_optInTracking_OptInTracking_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OptInTracking);
		return cb_optInTracking_OptInTracking_V;
	}

	/// <summary>
	/// Forwards Java's no-argument optInTracking to the virtual OptInTracking().
	/// </summary>
	static void n_OptInTracking (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OptInTracking ();
	}
#pragma warning restore 0169

	[Register ("optInTracking", "()V", "GetOptInTrackingHandler")]
	public virtual unsafe void OptInTracking ()
	{
		const string __id = "optInTracking.()V";
		try {
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		} finally {
		}
	}

	/// <summary>
	/// Delegate cache for optInTracking(String).
	/// </summary>
	static Delegate? cb_optInTracking_OptInTracking_Ljava_lang_String__V;
#pragma warning disable 0169
	static Delegate GetOptInTracking_Ljava_lang_String_Handler ()
	{
		if (cb_optInTracking_OptInTracking_Ljava_lang_String__V is null)
			cb_optInTracking_OptInTracking_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OptInTracking_Ljava_lang_String_);
		return cb_optInTracking_OptInTracking_Ljava_lang_String__V;
	}

	/// <summary>
	/// Forwards the distinct id Java sent to the virtual one-argument overload.
	/// </summary>
	static void n_OptInTracking_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_distinctId)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var distinctId = JNIEnv.GetString (native_distinctId, JniHandleOwnership.DoNotTransfer)!;
		__this.OptInTracking (distinctId);
	}
#pragma warning restore 0169

	[Register ("optInTracking", "(Ljava/lang/String;)V", "GetOptInTracking_Ljava_lang_String_Handler")]
	public virtual unsafe void OptInTracking (string? distinctId)
	{
		const string __id = "optInTracking.(Ljava/lang/String;)V";
		var native_distinctId = JNIEnv.NewString (distinctId);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_distinctId);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_distinctId);
		}
	}

	/// <summary>
	/// Delegate cache for optInTracking(String, JSONObject).
	/// </summary>
	static Delegate? cb_optInTracking_OptInTracking_Ljava_lang_String_Lorg_json_JSONObject__V;
#pragma warning disable 0169
	static Delegate GetOptInTracking_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
	{
		if (cb_optInTracking_OptInTracking_Ljava_lang_String_Lorg_json_JSONObject__V is null)
			cb_optInTracking_OptInTracking_Ljava_lang_String_Lorg_json_JSONObject__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OptInTracking_Ljava_lang_String_Lorg_json_JSONObject_);
		return cb_optInTracking_OptInTracking_Ljava_lang_String_Lorg_json_JSONObject__V;
	}

	/// <summary>
	/// properties arrives as a Java-owned JSONObject reference; GetObject with DoNotTransfer wraps
	/// it without taking ownership.
	/// </summary>
	static void n_OptInTracking_Ljava_lang_String_Lorg_json_JSONObject_ (nint jnienv, nint native__this, nint native_distinctId, nint native_properties)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var distinctId = JNIEnv.GetString (native_distinctId, JniHandleOwnership.DoNotTransfer)!;
		var properties = GetObject<global::Org.Json.JSONObject> (native_properties, JniHandleOwnership.DoNotTransfer)!;
		__this.OptInTracking (distinctId, properties);
	}
#pragma warning restore 0169

	[Register ("optInTracking", "(Ljava/lang/String;Lorg/json/JSONObject;)V", "GetOptInTracking_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
	public virtual unsafe void OptInTracking (string? distinctId, global::Org.Json.JSONObject? properties)
	{
		const string __id = "optInTracking.(Ljava/lang/String;Lorg/json/JSONObject;)V";
		var native_distinctId = JNIEnv.NewString (distinctId);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_distinctId);
			// The JSONObject is cast to Java.Lang.Object to reach Handle; the wrapper is borrowed,
			// not deleted, and kept alive in finally.
			__args [1] = new JniArgumentValue (properties == null ? IntPtr.Zero : ((global::Java.Lang.Object) properties).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_distinctId);
			GC.KeepAlive (properties);
		}
	}

	/// <summary>
	/// Delegate cache for optOutTracking.
	/// </summary>
	static Delegate? cb_optOutTracking_OptOutTracking_V;
#pragma warning disable 0169
	static Delegate GetOptOutTrackingHandler ()
	{
		if (cb_optOutTracking_OptOutTracking_V is null)
			cb_optOutTracking_OptOutTracking_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OptOutTracking);
		return cb_optOutTracking_OptOutTracking_V;
	}

	/// <summary>
	/// Forwards Java's optOutTracking to the virtual OptOutTracking.
	/// </summary>
	static void n_OptOutTracking (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OptOutTracking ();
	}
#pragma warning restore 0169

	[Register ("optOutTracking", "()V", "GetOptOutTrackingHandler")]
	public virtual unsafe void OptOutTracking ()
	{
		const string __id = "optOutTracking.()V";
		try {
			// No arguments, so the argument pointer is null.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		} finally {
		}
	}

	/// <summary>
	/// Delegate cache for registerSuperProperties(JSONObject).
	/// </summary>
	static Delegate? cb_registerSuperProperties_RegisterSuperProperties_Lorg_json_JSONObject__V;
#pragma warning disable 0169
	static Delegate GetRegisterSuperProperties_Lorg_json_JSONObject_Handler ()
	{
		if (cb_registerSuperProperties_RegisterSuperProperties_Lorg_json_JSONObject__V is null)
			cb_registerSuperProperties_RegisterSuperProperties_Lorg_json_JSONObject__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterSuperProperties_Lorg_json_JSONObject_);
		return cb_registerSuperProperties_RegisterSuperProperties_Lorg_json_JSONObject__V;
	}

	/// <summary>
	/// Wraps the Java JSONObject for the override without taking over its reference.
	/// </summary>
	static void n_RegisterSuperProperties_Lorg_json_JSONObject_ (nint jnienv, nint native__this, nint native_superProperties)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var superProperties = GetObject<global::Org.Json.JSONObject> (native_superProperties, JniHandleOwnership.DoNotTransfer)!;
		__this.RegisterSuperProperties (superProperties);
	}
#pragma warning restore 0169

	[Register ("registerSuperProperties", "(Lorg/json/JSONObject;)V", "GetRegisterSuperProperties_Lorg_json_JSONObject_Handler")]
	public virtual unsafe void RegisterSuperProperties (global::Org.Json.JSONObject? superProperties)
	{
		const string __id = "registerSuperProperties.(Lorg/json/JSONObject;)V";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// In the JSONObject variant the wrapper's handle is borrowed, so nothing is deleted,
			// only kept alive; the Map variant below makes and deletes its own reference instead.
			__args [0] = new JniArgumentValue (superProperties == null ? IntPtr.Zero : ((global::Java.Lang.Object) superProperties).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			GC.KeepAlive (superProperties);
		}
	}

	/// <summary>
	/// Delegate cache for registerSuperPropertiesMap.
	/// </summary>
	static Delegate? cb_registerSuperPropertiesMap_RegisterSuperPropertiesMap_Ljava_util_Map__V;
#pragma warning disable 0169
	static Delegate GetRegisterSuperPropertiesMap_Ljava_util_Map_Handler ()
	{
		if (cb_registerSuperPropertiesMap_RegisterSuperPropertiesMap_Ljava_util_Map__V is null)
			cb_registerSuperPropertiesMap_RegisterSuperPropertiesMap_Ljava_util_Map__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterSuperPropertiesMap_Ljava_util_Map_);
		return cb_registerSuperPropertiesMap_RegisterSuperPropertiesMap_Ljava_util_Map__V;
	}

	/// <summary>
	/// FromJniHandle with DoNotTransfer presents Java's Map as an IDictionary for the override
	/// without taking ownership of the reference.
	/// </summary>
	static void n_RegisterSuperPropertiesMap_Ljava_util_Map_ (nint jnienv, nint native__this, nint native_superProperties)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var superProperties = JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_superProperties, JniHandleOwnership.DoNotTransfer)!;
		__this.RegisterSuperPropertiesMap (superProperties);
	}
#pragma warning restore 0169

	[Register ("registerSuperPropertiesMap", "(Ljava/util/Map;)V", "GetRegisterSuperPropertiesMap_Ljava_util_Map_Handler")]
	public virtual unsafe void RegisterSuperPropertiesMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? superProperties)
	{
		const string __id = "registerSuperPropertiesMap.(Ljava/util/Map;)V";
		// ToLocalJniHandle builds a java.util.Map local reference from the managed dictionary;
		// this method owns that reference and deletes it in finally.
		var native_superProperties = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (superProperties);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_superProperties);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_superProperties);
			// Keeps the managed dictionary reachable until the Java call is done.
			GC.KeepAlive (superProperties);
		}
	}

	/// <summary>
	/// Delegate cache for registerSuperPropertiesOnce(JSONObject).
	/// </summary>
	static Delegate? cb_registerSuperPropertiesOnce_RegisterSuperPropertiesOnce_Lorg_json_JSONObject__V;
#pragma warning disable 0169
	static Delegate GetRegisterSuperPropertiesOnce_Lorg_json_JSONObject_Handler ()
	{
		if (cb_registerSuperPropertiesOnce_RegisterSuperPropertiesOnce_Lorg_json_JSONObject__V is null)
			cb_registerSuperPropertiesOnce_RegisterSuperPropertiesOnce_Lorg_json_JSONObject__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterSuperPropertiesOnce_Lorg_json_JSONObject_);
		return cb_registerSuperPropertiesOnce_RegisterSuperPropertiesOnce_Lorg_json_JSONObject__V;
	}

	/// <summary>
	/// Same marshalling as the JSONObject path of RegisterSuperProperties, routed to
	/// RegisterSuperPropertiesOnce.
	/// </summary>
	static void n_RegisterSuperPropertiesOnce_Lorg_json_JSONObject_ (nint jnienv, nint native__this, nint native_superProperties)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var superProperties = GetObject<global::Org.Json.JSONObject> (native_superProperties, JniHandleOwnership.DoNotTransfer)!;
		__this.RegisterSuperPropertiesOnce (superProperties);
	}
#pragma warning restore 0169

	[Register ("registerSuperPropertiesOnce", "(Lorg/json/JSONObject;)V", "GetRegisterSuperPropertiesOnce_Lorg_json_JSONObject_Handler")]
	public virtual unsafe void RegisterSuperPropertiesOnce (global::Org.Json.JSONObject? superProperties)
	{
		// Differs from RegisterSuperProperties only in the Java method named; argument handling is
		// identical.
		const string __id = "registerSuperPropertiesOnce.(Lorg/json/JSONObject;)V";
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (superProperties == null ? IntPtr.Zero : ((global::Java.Lang.Object) superProperties).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			GC.KeepAlive (superProperties);
		}
	}

	/// <summary>
	/// Delegate cache for registerSuperPropertiesOnceMap.
	/// </summary>
	static Delegate? cb_registerSuperPropertiesOnceMap_RegisterSuperPropertiesOnceMap_Ljava_util_Map__V;
#pragma warning disable 0169
	static Delegate GetRegisterSuperPropertiesOnceMap_Ljava_util_Map_Handler ()
	{
		if (cb_registerSuperPropertiesOnceMap_RegisterSuperPropertiesOnceMap_Ljava_util_Map__V is null)
			cb_registerSuperPropertiesOnceMap_RegisterSuperPropertiesOnceMap_Ljava_util_Map__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterSuperPropertiesOnceMap_Ljava_util_Map_);
		return cb_registerSuperPropertiesOnceMap_RegisterSuperPropertiesOnceMap_Ljava_util_Map__V;
	}

	/// <summary>
	/// The Map argument is presented as IDictionary&lt;string, Java.Lang.Object&gt; for the
	/// override.
	/// </summary>
	static void n_RegisterSuperPropertiesOnceMap_Ljava_util_Map_ (nint jnienv, nint native__this, nint native_superProperties)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var superProperties = JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_superProperties, JniHandleOwnership.DoNotTransfer)!;
		__this.RegisterSuperPropertiesOnceMap (superProperties);
	}
#pragma warning restore 0169

	[Register ("registerSuperPropertiesOnceMap", "(Ljava/util/Map;)V", "GetRegisterSuperPropertiesOnceMap_Ljava_util_Map_Handler")]
	public virtual unsafe void RegisterSuperPropertiesOnceMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? superProperties)
	{
		const string __id = "registerSuperPropertiesOnceMap.(Ljava/util/Map;)V";
		// Owned Map local reference, deleted in finally.
		var native_superProperties = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (superProperties);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_superProperties);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_superProperties);
			GC.KeepAlive (superProperties);
		}
	}

	/// <summary>
	/// Delegate cache for removeGroup.
	/// </summary>
	static Delegate? cb_removeGroup_RemoveGroup_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
	static Delegate GetRemoveGroup_Ljava_lang_String_Ljava_lang_Object_Handler ()
	{
		if (cb_removeGroup_RemoveGroup_Ljava_lang_String_Ljava_lang_Object__V is null)
			cb_removeGroup_RemoveGroup_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_RemoveGroup_Ljava_lang_String_Ljava_lang_Object_);
		return cb_removeGroup_RemoveGroup_Ljava_lang_String_Ljava_lang_Object__V;
	}

	/// <summary>
	/// Both arguments are read with DoNotTransfer and passed to the virtual RemoveGroup.
	/// </summary>
	static void n_RemoveGroup_Ljava_lang_String_Ljava_lang_Object_ (nint jnienv, nint native__this, nint native_groupKey, nint native_groupID)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var groupKey = JNIEnv.GetString (native_groupKey, JniHandleOwnership.DoNotTransfer)!;
		var groupID = GetObject<global::Java.Lang.Object> (native_groupID, JniHandleOwnership.DoNotTransfer)!;
		__this.RemoveGroup (groupKey, groupID);
	}
#pragma warning restore 0169

	[Register ("removeGroup", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetRemoveGroup_Ljava_lang_String_Ljava_lang_Object_Handler")]
	public virtual unsafe void RemoveGroup (string? groupKey, global::Java.Lang.Object? groupID)
	{
		// Same descriptor as addGroup and setGroup(String, Object); only the method name in the
		// key picks which Java method runs.
		const string __id = "removeGroup.(Ljava/lang/String;Ljava/lang/Object;)V";
		var native_groupKey = JNIEnv.NewString (groupKey);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_groupKey);
			// Borrowed handle; groupID is kept alive in finally.
			__args [1] = new JniArgumentValue (groupID == null ? IntPtr.Zero : groupID.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_groupKey);
			GC.KeepAlive (groupID);
		}
	}

	/// <summary>
	/// Delegate cache for reset.
	/// </summary>
	static Delegate? cb_reset_Reset_V;
#pragma warning disable 0169
	static Delegate GetResetHandler ()
	{
		if (cb_reset_Reset_V is null)
			cb_reset_Reset_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Reset);
		return cb_reset_Reset_V;
	}

	/// <summary>
	/// Forwards Java's reset to the virtual Reset.
	/// </summary>
	static void n_Reset (nint jnienv, nint native__this)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.Reset ();
	}
#pragma warning restore 0169

	[Register ("reset", "()V", "GetResetHandler")]
	public virtual unsafe void Reset ()
	{
		const string __id = "reset.()V";
		try {
			// No arguments, so the argument pointer is null.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		} finally {
		}
	}

	/// <summary>
	/// Delegate cache for setEnableLogging.
	/// </summary>
	static Delegate? cb_setEnableLogging_SetEnableLogging_Z_V;
#pragma warning disable 0169
	static Delegate GetSetEnableLogging_ZHandler ()
	{
		if (cb_setEnableLogging_SetEnableLogging_Z_V is null)
			cb_setEnableLogging_SetEnableLogging_Z_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetEnableLogging_Z);
		return cb_setEnableLogging_SetEnableLogging_Z_V;
	}

	/// <summary>
	/// PPZ_V means env, this and a boolean, with a void result.
	/// </summary>
	static void n_SetEnableLogging_Z (nint jnienv, nint native__this, bool enableLogging)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.SetEnableLogging (enableLogging);
	}
#pragma warning restore 0169

	[Register ("setEnableLogging", "(Z)V", "GetSetEnableLogging_ZHandler")]
	public virtual unsafe void SetEnableLogging (bool enableLogging)
	{
		const string __id = "setEnableLogging.(Z)V";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// Only a boolean goes across, so there are no references to release and the finally
			// block is empty.
			__args [0] = new JniArgumentValue (enableLogging);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}

	/// <summary>
	/// Delegate cache for setGroup(String, Object); the List overload has its own cache below.
	/// </summary>
	static Delegate? cb_setGroup_SetGroup_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
	static Delegate GetSetGroup_Ljava_lang_String_Ljava_lang_Object_Handler ()
	{
		if (cb_setGroup_SetGroup_Ljava_lang_String_Ljava_lang_Object__V is null)
			cb_setGroup_SetGroup_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetGroup_Ljava_lang_String_Ljava_lang_Object_);
		return cb_setGroup_SetGroup_Ljava_lang_String_Ljava_lang_Object__V;
	}

	/// <summary>
	/// Forwards the key and single id to the virtual SetGroup(string, Object).
	/// </summary>
	static void n_SetGroup_Ljava_lang_String_Ljava_lang_Object_ (nint jnienv, nint native__this, nint native_groupKey, nint native_groupID)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var groupKey = JNIEnv.GetString (native_groupKey, JniHandleOwnership.DoNotTransfer)!;
		var groupID = GetObject<global::Java.Lang.Object> (native_groupID, JniHandleOwnership.DoNotTransfer)!;
		__this.SetGroup (groupKey, groupID);
	}
#pragma warning restore 0169

	[Register ("setGroup", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetSetGroup_Ljava_lang_String_Ljava_lang_Object_Handler")]
	public virtual unsafe void SetGroup (string? groupKey, global::Java.Lang.Object? groupID)
	{
		const string __id = "setGroup.(Ljava/lang/String;Ljava/lang/Object;)V";
		var native_groupKey = JNIEnv.NewString (groupKey);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_groupKey);
			// Borrowed handle for the single group id.
			__args [1] = new JniArgumentValue (groupID == null ? IntPtr.Zero : groupID.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_groupKey);
			GC.KeepAlive (groupID);
		}
	}

	/// <summary>
	/// Delegate cache for setGroup(String, List).
	/// </summary>
	static Delegate? cb_setGroup_SetGroup_Ljava_lang_String_Ljava_util_List__V;
#pragma warning disable 0169
	static Delegate GetSetGroup_Ljava_lang_String_Ljava_util_List_Handler ()
	{
		if (cb_setGroup_SetGroup_Ljava_lang_String_Ljava_util_List__V is null)
			cb_setGroup_SetGroup_Ljava_lang_String_Ljava_util_List__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetGroup_Ljava_lang_String_Ljava_util_List_);
		return cb_setGroup_SetGroup_Ljava_lang_String_Ljava_util_List__V;
	}

	/// <summary>
	/// Java's List is presented as IList&lt;Java.Lang.Object&gt; through JavaList.FromJniHandle,
	/// without taking ownership.
	/// </summary>
	static void n_SetGroup_Ljava_lang_String_Ljava_util_List_ (nint jnienv, nint native__this, nint native_groupKey, nint native_groupIDs)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var groupKey = JNIEnv.GetString (native_groupKey, JniHandleOwnership.DoNotTransfer)!;
		var groupIDs = global::Android.Runtime.JavaList<global::Java.Lang.Object>.FromJniHandle (native_groupIDs, JniHandleOwnership.DoNotTransfer)!;
		__this.SetGroup (groupKey, groupIDs);
	}
#pragma warning restore 0169

	/// <summary>
	/// The descriptors, one ending in Ljava/lang/Object; and one in Ljava/util/List;, are what keep
	/// this overload and the single-id one apart on the Java side.
	/// </summary>
	[Register ("setGroup", "(Ljava/lang/String;Ljava/util/List;)V", "GetSetGroup_Ljava_lang_String_Ljava_util_List_Handler")]
	public virtual unsafe void SetGroup (string? groupKey, global::System.Collections.Generic.IList<global::Java.Lang.Object>? groupIDs)
	{
		const string __id = "setGroup.(Ljava/lang/String;Ljava/util/List;)V";
		var native_groupKey = JNIEnv.NewString (groupKey);
		// JavaList.ToLocalJniHandle creates a java.util.List local reference from groupIDs; it is
		// deleted after the call along with the key string.
		var native_groupIDs = global::Android.Runtime.JavaList<global::Java.Lang.Object>.ToLocalJniHandle (groupIDs);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_groupKey);
			__args [1] = new JniArgumentValue (native_groupIDs);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_groupKey);
			JNIEnv.DeleteLocalRef (native_groupIDs);
			GC.KeepAlive (groupIDs);
		}
	}

	/// <summary>
	/// Delegate cache for setServerURL(String).
	/// </summary>
	static Delegate? cb_setServerURL_SetServerURL_Ljava_lang_String__V;
#pragma warning disable 0169
	static Delegate GetSetServerURL_Ljava_lang_String_Handler ()
	{
		if (cb_setServerURL_SetServerURL_Ljava_lang_String__V is null)
			cb_setServerURL_SetServerURL_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetServerURL_Ljava_lang_String_);
		return cb_setServerURL_SetServerURL_Ljava_lang_String__V;
	}

	/// <summary>
	/// Forwards the URL string to the virtual SetServerURL(string).
	/// </summary>
	static void n_SetServerURL_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_serverURL)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var serverURL = JNIEnv.GetString (native_serverURL, JniHandleOwnership.DoNotTransfer)!;
		__this.SetServerURL (serverURL);
	}
#pragma warning restore 0169

	[Register ("setServerURL", "(Ljava/lang/String;)V", "GetSetServerURL_Ljava_lang_String_Handler")]
	public virtual unsafe void SetServerURL (string? serverURL)
	{
		const string __id = "setServerURL.(Ljava/lang/String;)V";
		// Local reference for the URL, freed in finally.
		var native_serverURL = JNIEnv.NewString (serverURL);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_serverURL);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_serverURL);
		}
	}

	/// <summary>
	/// Delegate cache for setServerURL(String, ProxyServerInteractor).
	/// </summary>
	static Delegate? cb_setServerURL_SetServerURL_Ljava_lang_String_Lcom_mixpanel_android_util_ProxyServerInteractor__V;
#pragma warning disable 0169
	static Delegate GetSetServerURL_Ljava_lang_String_Lcom_mixpanel_android_util_ProxyServerInteractor_Handler ()
	{
		if (cb_setServerURL_SetServerURL_Ljava_lang_String_Lcom_mixpanel_android_util_ProxyServerInteractor__V is null)
			cb_setServerURL_SetServerURL_Ljava_lang_String_Lcom_mixpanel_android_util_ProxyServerInteractor__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetServerURL_Ljava_lang_String_Lcom_mixpanel_android_util_ProxyServerInteractor_);
		return cb_setServerURL_SetServerURL_Ljava_lang_String_Lcom_mixpanel_android_util_ProxyServerInteractor__V;
	}

	/// <summary>
	/// _callback arrives as a Java object, and GetObject wraps it as IProxyServerInteractor,
	/// reusing a managed implementation if that Java object has one.
	/// </summary>
	static void n_SetServerURL_Ljava_lang_String_Lcom_mixpanel_android_util_ProxyServerInteractor_ (nint jnienv, nint native__this, nint native_serverURL, nint native__callback)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var serverURL = JNIEnv.GetString (native_serverURL, JniHandleOwnership.DoNotTransfer)!;
		var _callback = GetObject<global::Com.Mixpanel.Android.Util.IProxyServerInteractor> (native__callback, JniHandleOwnership.DoNotTransfer)!;
		__this.SetServerURL (serverURL, _callback);
	}
#pragma warning restore 0169

	[Register ("setServerURL", "(Ljava/lang/String;Lcom/mixpanel/android/util/ProxyServerInteractor;)V", "GetSetServerURL_Ljava_lang_String_Lcom_mixpanel_android_util_ProxyServerInteractor_Handler")]
	public virtual unsafe void SetServerURL (string? serverURL, global::Com.Mixpanel.Android.Util.IProxyServerInteractor? _callback)
	{
		const string __id = "setServerURL.(Ljava/lang/String;Lcom/mixpanel/android/util/ProxyServerInteractor;)V";
		var native_serverURL = JNIEnv.NewString (serverURL);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_serverURL);
			// The interface value is cast to Java.Lang.Object to read Handle; an implementation
			// that is not a Java.Lang.Object makes this explicit cast throw InvalidCastException
			// before Java is called.
			__args [1] = new JniArgumentValue (_callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) _callback).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_serverURL);
			// Keeps the callback wrapper alive until this call returns, since only its handle was
			// passed.
			GC.KeepAlive (_callback);
		}
	}

	/// <summary>
	/// Delegate cache for setUseIpAddressForGeolocation.
	/// </summary>
	static Delegate? cb_setUseIpAddressForGeolocation_SetUseIpAddressForGeolocation_Z_V;
#pragma warning disable 0169
	static Delegate GetSetUseIpAddressForGeolocation_ZHandler ()
	{
		if (cb_setUseIpAddressForGeolocation_SetUseIpAddressForGeolocation_Z_V is null)
			cb_setUseIpAddressForGeolocation_SetUseIpAddressForGeolocation_Z_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetUseIpAddressForGeolocation_Z);
		return cb_setUseIpAddressForGeolocation_SetUseIpAddressForGeolocation_Z_V;
	}

	/// <summary>
	/// Forwards the boolean to the virtual SetUseIpAddressForGeolocation.
	/// </summary>
	static void n_SetUseIpAddressForGeolocation_Z (nint jnienv, nint native__this, bool useIpAddressForGeolocation)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.SetUseIpAddressForGeolocation (useIpAddressForGeolocation);
	}
#pragma warning restore 0169

	[Register ("setUseIpAddressForGeolocation", "(Z)V", "GetSetUseIpAddressForGeolocation_ZHandler")]
	public virtual unsafe void SetUseIpAddressForGeolocation (bool useIpAddressForGeolocation)
	{
		const string __id = "setUseIpAddressForGeolocation.(Z)V";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// Boolean only, so there is nothing to release afterwards.
			__args [0] = new JniArgumentValue (useIpAddressForGeolocation);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}

	/// <summary>
	/// Delegate cache for timeEvent.
	/// </summary>
	static Delegate? cb_timeEvent_TimeEvent_Ljava_lang_String__V;
#pragma warning disable 0169
	static Delegate GetTimeEvent_Ljava_lang_String_Handler ()
	{
		if (cb_timeEvent_TimeEvent_Ljava_lang_String__V is null)
			cb_timeEvent_TimeEvent_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_TimeEvent_Ljava_lang_String_);
		return cb_timeEvent_TimeEvent_Ljava_lang_String__V;
	}

	/// <summary>
	/// Forwards the event name Java sent to the virtual TimeEvent.
	/// </summary>
	static void n_TimeEvent_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_eventName)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer)!;
		__this.TimeEvent (eventName);
	}
#pragma warning restore 0169

	[Register ("timeEvent", "(Ljava/lang/String;)V", "GetTimeEvent_Ljava_lang_String_Handler")]
	public virtual unsafe void TimeEvent (string? eventName)
	{
		const string __id = "timeEvent.(Ljava/lang/String;)V";
		// Local reference for the name, freed in finally.
		var native_eventName = JNIEnv.NewString (eventName);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_eventName);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_eventName);
		}
	}

	/// <summary>
	/// Delegate cache for track(String); the two- and three-argument forms have their own caches.
	/// </summary>
	static Delegate? cb_track_Track_Ljava_lang_String__V;
#pragma warning disable 0169
	static Delegate GetTrack_Ljava_lang_String_Handler ()
	{
		if (cb_track_Track_Ljava_lang_String__V is null)
			cb_track_Track_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Track_Ljava_lang_String_);
		return cb_track_Track_Ljava_lang_String__V;
	}

	/// <summary>
	/// Forwards the one-argument track to the virtual Track(string).
	/// </summary>
	static void n_Track_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_eventName)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer)!;
		__this.Track (eventName);
	}
#pragma warning restore 0169

	[Register ("track", "(Ljava/lang/String;)V", "GetTrack_Ljava_lang_String_Handler")]
	public virtual unsafe void Track (string? eventName)
	{
		const string __id = "track.(Ljava/lang/String;)V";
		var native_eventName = JNIEnv.NewString (eventName);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_eventName);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_eventName);
		}
	}

	/// <summary>
	/// Delegate cache for track(String, JSONObject).
	/// </summary>
	static Delegate? cb_track_Track_Ljava_lang_String_Lorg_json_JSONObject__V;
#pragma warning disable 0169
	static Delegate GetTrack_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
	{
		if (cb_track_Track_Ljava_lang_String_Lorg_json_JSONObject__V is null)
			cb_track_Track_Ljava_lang_String_Lorg_json_JSONObject__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Track_Ljava_lang_String_Lorg_json_JSONObject_);
		return cb_track_Track_Ljava_lang_String_Lorg_json_JSONObject__V;
	}

	/// <summary>
	/// Wraps properties without taking ownership and forwards to Track(string, JSONObject).
	/// </summary>
	static void n_Track_Ljava_lang_String_Lorg_json_JSONObject_ (nint jnienv, nint native__this, nint native_eventName, nint native_properties)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer)!;
		var properties = GetObject<global::Org.Json.JSONObject> (native_properties, JniHandleOwnership.DoNotTransfer)!;
		__this.Track (eventName, properties);
	}
#pragma warning restore 0169

	[Register ("track", "(Ljava/lang/String;Lorg/json/JSONObject;)V", "GetTrack_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
	public virtual unsafe void Track (string? eventName, global::Org.Json.JSONObject? properties)
	{
		const string __id = "track.(Ljava/lang/String;Lorg/json/JSONObject;)V";
		var native_eventName = JNIEnv.NewString (eventName);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_eventName);
			// Borrowed JSONObject handle; a null properties argument goes over as a JNI null.
			__args [1] = new JniArgumentValue (properties == null ? IntPtr.Zero : ((global::Java.Lang.Object) properties).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_eventName);
			GC.KeepAlive (properties);
		}
	}

	/// <summary>
	/// Delegate cache for track(String, JSONObject, boolean).
	/// </summary>
	static Delegate? cb_track_Track_Ljava_lang_String_Lorg_json_JSONObject_Z_V;
#pragma warning disable 0169
	static Delegate GetTrack_Ljava_lang_String_Lorg_json_JSONObject_ZHandler ()
	{
		if (cb_track_Track_Ljava_lang_String_Lorg_json_JSONObject_Z_V is null)
			cb_track_Track_Ljava_lang_String_Lorg_json_JSONObject_Z_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_V) n_Track_Ljava_lang_String_Lorg_json_JSONObject_Z);
		return cb_track_Track_Ljava_lang_String_Lorg_json_JSONObject_Z_V;
	}

	/// <summary>
	/// PPLLZ_V means two references and a boolean in, and nothing out.
	/// </summary>
	static void n_Track_Ljava_lang_String_Lorg_json_JSONObject_Z (nint jnienv, nint native__this, nint native_eventName, nint native_properties, bool isAutomaticEvent)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer)!;
		var properties = GetObject<global::Org.Json.JSONObject> (native_properties, JniHandleOwnership.DoNotTransfer)!;
		__this.Track (eventName, properties, isAutomaticEvent);
	}
#pragma warning restore 0169

	/// <summary>
	/// Protected, so only subclasses can pass isAutomaticEvent from .NET; other callers use the
	/// one- and two-argument overloads.
	/// </summary>
	[Register ("track", "(Ljava/lang/String;Lorg/json/JSONObject;Z)V", "GetTrack_Ljava_lang_String_Lorg_json_JSONObject_ZHandler")]
	protected virtual unsafe void Track (string? eventName, global::Org.Json.JSONObject? properties, bool isAutomaticEvent)
	{
		const string __id = "track.(Ljava/lang/String;Lorg/json/JSONObject;Z)V";
		var native_eventName = JNIEnv.NewString (eventName);
		try {
			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_eventName);
			__args [1] = new JniArgumentValue (properties == null ? IntPtr.Zero : ((global::Java.Lang.Object) properties).Handle);
			// The boolean goes last, as the Z that ends the descriptor.
			__args [2] = new JniArgumentValue (isAutomaticEvent);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_eventName);
			GC.KeepAlive (properties);
		}
	}

	/// <summary>
	/// Delegate cache for trackMap.
	/// </summary>
	static Delegate? cb_trackMap_TrackMap_Ljava_lang_String_Ljava_util_Map__V;
#pragma warning disable 0169
	static Delegate GetTrackMap_Ljava_lang_String_Ljava_util_Map_Handler ()
	{
		if (cb_trackMap_TrackMap_Ljava_lang_String_Ljava_util_Map__V is null)
			cb_trackMap_TrackMap_Ljava_lang_String_Ljava_util_Map__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_TrackMap_Ljava_lang_String_Ljava_util_Map_);
		return cb_trackMap_TrackMap_Ljava_lang_String_Ljava_util_Map__V;
	}

	/// <summary>
	/// The properties Map is presented as an IDictionary for the override without taking ownership.
	/// </summary>
	static void n_TrackMap_Ljava_lang_String_Ljava_util_Map_ (nint jnienv, nint native__this, nint native_eventName, nint native_properties)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer)!;
		var properties = JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_properties, JniHandleOwnership.DoNotTransfer)!;
		__this.TrackMap (eventName, properties);
	}
#pragma warning restore 0169

	[Register ("trackMap", "(Ljava/lang/String;Ljava/util/Map;)V", "GetTrackMap_Ljava_lang_String_Ljava_util_Map_Handler")]
	public virtual unsafe void TrackMap (string? eventName, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? properties)
	{
		const string __id = "trackMap.(Ljava/lang/String;Ljava/util/Map;)V";
		var native_eventName = JNIEnv.NewString (eventName);
		// Two owned local references are made here, the name and the Map, and both are deleted in
		// finally.
		var native_properties = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (properties);
		try {
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_eventName);
			__args [1] = new JniArgumentValue (native_properties);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_eventName);
			JNIEnv.DeleteLocalRef (native_properties);
			GC.KeepAlive (properties);
		}
	}

	/// <summary>
	/// Delegate cache for trackWithGroups; the name lists the String parameter and the two Map
	/// parameters.
	/// </summary>
	static Delegate? cb_trackWithGroups_TrackWithGroups_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map__V;
#pragma warning disable 0169
	static Delegate GetTrackWithGroups_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Handler ()
	{
		if (cb_trackWithGroups_TrackWithGroups_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map__V is null)
			cb_trackWithGroups_TrackWithGroups_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_TrackWithGroups_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_);
		return cb_trackWithGroups_TrackWithGroups_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map__V;
	}

	/// <summary>
	/// PPLLL_V means three references in and nothing out; properties and groups are each read as an
	/// IDictionary with DoNotTransfer.
	/// </summary>
	static void n_TrackWithGroups_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ (nint jnienv, nint native__this, nint native_eventName, nint native_properties, nint native_groups)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var eventName = JNIEnv.GetString (native_eventName, JniHandleOwnership.DoNotTransfer)!;
		var properties = JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_properties, JniHandleOwnership.DoNotTransfer)!;
		var groups = JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_groups, JniHandleOwnership.DoNotTransfer)!;
		__this.TrackWithGroups (eventName, properties, groups);
	}
#pragma warning restore 0169

	[Register ("trackWithGroups", "(Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V", "GetTrackWithGroups_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Handler")]
	public virtual unsafe void TrackWithGroups (string? eventName, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? properties, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? groups)
	{
		const string __id = "trackWithGroups.(Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V";
		// Three owned references, the event name and two Maps, are built before try.
		var native_eventName = JNIEnv.NewString (eventName);
		var native_properties = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (properties);
		var native_groups = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (groups);
		try {
			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_eventName);
			__args [1] = new JniArgumentValue (native_properties);
			// Slot 2 holds groups, the second Map; both Maps have the same descriptor type, so
			// only their position tells Java which is which.
			__args [2] = new JniArgumentValue (native_groups);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			// Each of the three references is deleted individually, and then both managed
			// dictionaries are kept alive.
			JNIEnv.DeleteLocalRef (native_eventName);
			JNIEnv.DeleteLocalRef (native_properties);
			JNIEnv.DeleteLocalRef (native_groups);
			GC.KeepAlive (properties);
			GC.KeepAlive (groups);
		}
	}

	/// <summary>
	/// Delegate cache for unregisterSuperProperty.
	/// </summary>
	static Delegate? cb_unregisterSuperProperty_UnregisterSuperProperty_Ljava_lang_String__V;
#pragma warning disable 0169
	static Delegate GetUnregisterSuperProperty_Ljava_lang_String_Handler ()
	{
		if (cb_unregisterSuperProperty_UnregisterSuperProperty_Ljava_lang_String__V is null)
			cb_unregisterSuperProperty_UnregisterSuperProperty_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterSuperProperty_Ljava_lang_String_);
		return cb_unregisterSuperProperty_UnregisterSuperProperty_Ljava_lang_String__V;
	}

	/// <summary>
	/// Forwards the property name to the virtual UnregisterSuperProperty.
	/// </summary>
	static void n_UnregisterSuperProperty_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_superPropertyName)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var superPropertyName = JNIEnv.GetString (native_superPropertyName, JniHandleOwnership.DoNotTransfer)!;
		__this.UnregisterSuperProperty (superPropertyName);
	}
#pragma warning restore 0169

	[Register ("unregisterSuperProperty", "(Ljava/lang/String;)V", "GetUnregisterSuperProperty_Ljava_lang_String_Handler")]
	public virtual unsafe void UnregisterSuperProperty (string? superPropertyName)
	{
		const string __id = "unregisterSuperProperty.(Ljava/lang/String;)V";
		// Local reference for the name, freed in finally.
		var native_superPropertyName = JNIEnv.NewString (superPropertyName);
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_superPropertyName);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_superPropertyName);
		}
	}

	/// <summary>
	/// Delegate cache for updateSuperProperties.
	/// </summary>
	static Delegate? cb_updateSuperProperties_UpdateSuperProperties_Lcom_mixpanel_android_mpmetrics_SuperPropertyUpdate__V;
#pragma warning disable 0169
	static Delegate GetUpdateSuperProperties_Lcom_mixpanel_android_mpmetrics_SuperPropertyUpdate_Handler ()
	{
		if (cb_updateSuperProperties_UpdateSuperProperties_Lcom_mixpanel_android_mpmetrics_SuperPropertyUpdate__V is null)
			cb_updateSuperProperties_UpdateSuperProperties_Lcom_mixpanel_android_mpmetrics_SuperPropertyUpdate__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UpdateSuperProperties_Lcom_mixpanel_android_mpmetrics_SuperPropertyUpdate_);
		return cb_updateSuperProperties_UpdateSuperProperties_Lcom_mixpanel_android_mpmetrics_SuperPropertyUpdate__V;
	}

	/// <summary>
	/// The update object arrives as a Java reference and is wrapped as ISuperPropertyUpdate; if a
	/// managed implementation is registered for it, that implementation is reused.
	/// </summary>
	static void n_UpdateSuperProperties_Lcom_mixpanel_android_mpmetrics_SuperPropertyUpdate_ (nint jnienv, nint native__this, nint native_update)
	{
		var __this = GetObject<MixpanelAPI> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var update = GetObject<ISuperPropertyUpdate> (native_update, JniHandleOwnership.DoNotTransfer)!;
		__this.UpdateSuperProperties (update);
	}
#pragma warning restore 0169

	[Register ("updateSuperProperties", "(Lcom/mixpanel/android/mpmetrics/SuperPropertyUpdate;)V", "GetUpdateSuperProperties_Lcom_mixpanel_android_mpmetrics_SuperPropertyUpdate_Handler")]
	public virtual unsafe void UpdateSuperProperties (global::Com.Mixpanel.Android.Mpmetrics.ISuperPropertyUpdate? update)
	{
		const string __id = "updateSuperProperties.(Lcom/mixpanel/android/mpmetrics/SuperPropertyUpdate;)V";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// The interface value is cast to Java.Lang.Object for its handle; an implementation
			// that is not a Java.Lang.Object makes the cast throw.
			__args [0] = new JniArgumentValue (update == null ? IntPtr.Zero : ((global::Java.Lang.Object) update).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			// Keeps update reachable until the call returns, since only its handle was passed.
			GC.KeepAlive (update);
		}
	}

	/// <summary>
	/// A static constructor runs before any static or instance member is used, so _members is
	/// always set before the first JNI lookup in this class.
	/// </summary>
	static MixpanelAPI ()
	{
		// The first argument is the JNI class name in slash form; typeof(MixpanelAPI) lets the
		// table tell instances of this exact type apart from managed subclasses when choosing
		// virtual or non-virtual calls.
		_members = new XAPeerMembers ("com/mixpanel/android/mpmetrics/MixpanelAPI", typeof (MixpanelAPI));
	}

	/// <summary>
	/// A Group object keeps group properties within groups.
	/// </summary>
	[global::Android.Runtime.Register ("com/mixpanel/android/mpmetrics/MixpanelAPI$Group", DoNotGenerateAcw=true)]
	internal class IGroupInvoker : global::Java.Lang.Object, global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup {

		/// <summary>
		/// Lookup table for the Java interface MixpanelAPI$Group, kept separate from _members so
		/// that interface methods resolve against the interface's class rather than MixpanelAPI.
		/// </summary>
		static readonly JniPeerMembers _members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group = new XAPeerMembers ("com/mixpanel/android/mpmetrics/MixpanelAPI$Group", typeof (IGroupInvoker));

		/// <summary>
		/// JNI class handle for the Group interface.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the Group table makes calls on this wrapper look their methods up on the
		/// interface.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime calls this to wrap a Java Group it has no managed peer for, such as a result
		/// of GetGroup; transfer says who owns the handle.
		/// </summary>
		public IGroupInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Delegate cache for deleteGroup; its handler is found through the interface's Register
		/// attribute when a managed IGroup implementation is registered.
		/// </summary>
		static Delegate? cb_deleteGroup_DeleteGroup_V;
#pragma warning disable 0169
		static Delegate GetDeleteGroupHandler ()
		{
			if (cb_deleteGroup_DeleteGroup_V is null)
				cb_deleteGroup_DeleteGroup_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DeleteGroup);
			return cb_deleteGroup_DeleteGroup_V;
		}

		static void n_DeleteGroup (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves this as IGroup, so the Java call reaches whichever managed class implements
			// the interface.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DeleteGroup ();
		}
#pragma warning restore 0169

		/// <summary>
		/// InvokeAbstract calls always use virtual dispatch: the Java object behind an invoker is
		/// some concrete implementation of the interface, and the interface has no body to call
		/// non-virtually.
		/// </summary>
		public unsafe void DeleteGroup ()
		{
			const string __id = "deleteGroup.()V";
			try {
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_remove_Remove_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
		static Delegate GetRemove_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_remove_Remove_Ljava_lang_String_Ljava_lang_Object__V is null)
				cb_remove_Remove_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Remove_Ljava_lang_String_Ljava_lang_Object_);
			return cb_remove_Remove_Ljava_lang_String_Ljava_lang_Object__V;
		}

		/// <summary>
		/// Parameters keep the positional names p0 and p1 used by the interface; p0 is read as a
		/// string and p1 as a general Java object.
		/// </summary>
		static void n_Remove_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.Remove (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Takes a property name and a value; the name becomes an owned local reference, while the
		/// value's handle is borrowed.
		/// </summary>
		public unsafe void Remove (string? property, global::Java.Lang.Object? value)
		{
			const string __id = "remove.(Ljava/lang/String;Ljava/lang/Object;)V";
			// Local reference for the name, freed in finally.
			IntPtr native_property = JNIEnv.NewString (property);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_property);
				__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : value.Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_property);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Delegate cache for set(String, Object); the JSONObject overload of set has its own cache
		/// below.
		/// </summary>
		static Delegate? cb_set_Set_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
		static Delegate GetSet_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_set_Set_Ljava_lang_String_Ljava_lang_Object__V is null)
				cb_set_Set_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Set_Ljava_lang_String_Ljava_lang_Object_);
			return cb_set_Set_Ljava_lang_String_Ljava_lang_Object__V;
		}

		static void n_Set_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.Set (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// The property name becomes an owned reference and the value is a borrowed handle, sent as
		/// a JNI null when property is null.
		/// </summary>
		public unsafe void Set (string? propertyName, global::Java.Lang.Object? property)
		{
			const string __id = "set.(Ljava/lang/String;Ljava/lang/Object;)V";
			IntPtr native_propertyName = JNIEnv.NewString (propertyName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_propertyName);
				__args [1] = new JniArgumentValue (property == null ? IntPtr.Zero : property.Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_propertyName);
				GC.KeepAlive (property);
			}
		}

		/// <summary>
		/// Delegate cache for set(JSONObject).
		/// </summary>
		static Delegate? cb_set_Set_Lorg_json_JSONObject__V;
#pragma warning disable 0169
		static Delegate GetSet_Lorg_json_JSONObject_Handler ()
		{
			if (cb_set_Set_Lorg_json_JSONObject__V is null)
				cb_set_Set_Lorg_json_JSONObject__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Set_Lorg_json_JSONObject_);
			return cb_set_Set_Lorg_json_JSONObject__V;
		}

		static void n_Set_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Set (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Single JSONObject argument, cast to Java.Lang.Object to read its handle; there is
		/// nothing to delete, and the wrapper is only kept alive.
		/// </summary>
		public unsafe void Set (global::Org.Json.JSONObject? json)
		{
			const string __id = "set.(Lorg/json/JSONObject;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (json == null ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (json);
			}
		}

		/// <summary>
		/// Delegate cache for setMap.
		/// </summary>
		static Delegate? cb_setMap_SetMap_Ljava_util_Map__V;
#pragma warning disable 0169
		static Delegate GetSetMap_Ljava_util_Map_Handler ()
		{
			if (cb_setMap_SetMap_Ljava_util_Map__V is null)
				cb_setMap_SetMap_Ljava_util_Map__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMap_Ljava_util_Map_);
			return cb_setMap_SetMap_Ljava_util_Map__V;
		}

		static void n_SetMap_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMap (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Converts the dictionary to a java.util.Map local reference that is owned here and
		/// deleted in finally.
		/// </summary>
		public unsafe void SetMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? properties)
		{
			const string __id = "setMap.(Ljava/util/Map;)V";
			IntPtr native_properties = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (properties);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_properties);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_properties);
				GC.KeepAlive (properties);
			}
		}

		/// <summary>
		/// Delegate cache for setOnce(String, Object).
		/// </summary>
		static Delegate? cb_setOnce_SetOnce_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
		static Delegate GetSetOnce_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_setOnce_SetOnce_Ljava_lang_String_Ljava_lang_Object__V is null)
				cb_setOnce_SetOnce_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetOnce_Ljava_lang_String_Ljava_lang_Object_);
			return cb_setOnce_SetOnce_Ljava_lang_String_Ljava_lang_Object__V;
		}

		static void n_SetOnce_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.SetOnce (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same marshalling as Set(string, Object); only the Java method name differs.
		/// </summary>
		public unsafe void SetOnce (string? propertyName, global::Java.Lang.Object? property)
		{
			const string __id = "setOnce.(Ljava/lang/String;Ljava/lang/Object;)V";
			IntPtr native_propertyName = JNIEnv.NewString (propertyName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_propertyName);
				__args [1] = new JniArgumentValue (property == null ? IntPtr.Zero : property.Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_propertyName);
				GC.KeepAlive (property);
			}
		}

		/// <summary>
		/// Delegate cache for setOnce(JSONObject).
		/// </summary>
		static Delegate? cb_setOnce_SetOnce_Lorg_json_JSONObject__V;
#pragma warning disable 0169
		static Delegate GetSetOnce_Lorg_json_JSONObject_Handler ()
		{
			if (cb_setOnce_SetOnce_Lorg_json_JSONObject__V is null)
				cb_setOnce_SetOnce_Lorg_json_JSONObject__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOnce_Lorg_json_JSONObject_);
			return cb_setOnce_SetOnce_Lorg_json_JSONObject__V;
		}

		static void n_SetOnce_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetOnce (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same marshalling as Set(JSONObject), routed to setOnce.
		/// </summary>
		public unsafe void SetOnce (global::Org.Json.JSONObject? json)
		{
			const string __id = "setOnce.(Lorg/json/JSONObject;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (json == null ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (json);
			}
		}

		/// <summary>
		/// Delegate cache for setOnceMap.
		/// </summary>
		static Delegate? cb_setOnceMap_SetOnceMap_Ljava_util_Map__V;
#pragma warning disable 0169
		static Delegate GetSetOnceMap_Ljava_util_Map_Handler ()
		{
			if (cb_setOnceMap_SetOnceMap_Ljava_util_Map__V is null)
				cb_setOnceMap_SetOnceMap_Ljava_util_Map__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOnceMap_Ljava_util_Map_);
			return cb_setOnceMap_SetOnceMap_Ljava_util_Map__V;
		}

		static void n_SetOnceMap_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetOnceMap (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Map variant of setOnce, with an owned Map reference deleted after the call.
		/// </summary>
		public unsafe void SetOnceMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? properties)
		{
			const string __id = "setOnceMap.(Ljava/util/Map;)V";
			IntPtr native_properties = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (properties);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_properties);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_properties);
				GC.KeepAlive (properties);
			}
		}

		/// <summary>
		/// Delegate cache for union.
		/// </summary>
		static Delegate? cb_union_Union_Ljava_lang_String_Lorg_json_JSONArray__V;
#pragma warning disable 0169
		static Delegate GetUnion_Ljava_lang_String_Lorg_json_JSONArray_Handler ()
		{
			if (cb_union_Union_Ljava_lang_String_Lorg_json_JSONArray__V is null)
				cb_union_Union_Ljava_lang_String_Lorg_json_JSONArray__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Union_Ljava_lang_String_Lorg_json_JSONArray_);
			return cb_union_Union_Ljava_lang_String_Lorg_json_JSONArray__V;
		}

		static void n_Union_Ljava_lang_String_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.Union (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// value is a JSONArray wrapper whose handle is borrowed, so finally keeps the wrapper
		/// alive rather than deleting a reference.
		/// </summary>
		public unsafe void Union (string? property, global::Org.Json.JSONArray? value)
		{
			const string __id = "union.(Ljava/lang/String;Lorg/json/JSONArray;)V";
			IntPtr native_property = JNIEnv.NewString (property);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_property);
				__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_property);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Delegate cache for unset.
		/// </summary>
		static Delegate? cb_unset_Unset_Ljava_lang_String__V;
#pragma warning disable 0169
		static Delegate GetUnset_Ljava_lang_String_Handler ()
		{
			if (cb_unset_Unset_Ljava_lang_String__V is null)
				cb_unset_Unset_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Unset_Ljava_lang_String_);
			return cb_unset_Unset_Ljava_lang_String__V;
		}

		static void n_Unset_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Unset (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Only a name goes across; its local reference is freed in finally.
		/// </summary>
		public unsafe void Unset (string? property)
		{
			const string __id = "unset.(Ljava/lang/String;)V";
			IntPtr native_property = JNIEnv.NewString (property);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_property);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_Group.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_property);
			}
		}

	}

	/// <summary>
	/// Mixpanel People Analytics interface.
	/// <para>
	/// Instances of this class, available via {@code mixpanel.getPeople()}, provide
	/// access to a variety of special People Analytics features.
	/// </para>
	/// </summary>
	[global::Android.Runtime.Register ("com/mixpanel/android/mpmetrics/MixpanelAPI$People", DoNotGenerateAcw=true)]
	internal class IPeopleInvoker : global::Java.Lang.Object, global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople {

		/// <summary>
		/// Lookup table for the Java interface MixpanelAPI$People, used by every call this invoker
		/// makes.
		/// </summary>
		static readonly JniPeerMembers _members_com_mixpanel_android_mpmetrics_MixpanelAPI_People = new XAPeerMembers ("com/mixpanel/android/mpmetrics/MixpanelAPI$People", typeof (IPeopleInvoker));

		static IntPtr java_class_ref {
			get {
				return _members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members_com_mixpanel_android_mpmetrics_MixpanelAPI_People;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime calls this to wrap a Java People object, for example the result of
		/// MixpanelAPI.People or WithIdentity, when no managed peer exists for it.
		/// </summary>
		public IPeopleInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Delegate cache for People.getDistinctId, separate from MixpanelAPI's field of the same
		/// name because each class has its own statics.
		/// </summary>
		static Delegate? cb_getDistinctId_GetDistinctId_Ljava_lang_String_;
#pragma warning disable 0169
		[Obsolete]
		static Delegate GetGetDistinctIdHandler ()
		{
			if (cb_getDistinctId_GetDistinctId_Ljava_lang_String_ is null)
				cb_getDistinctId_GetDistinctId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDistinctId);
			return cb_getDistinctId_GetDistinctId_Ljava_lang_String_;
		}

		[Obsolete]
		static IntPtr n_GetDistinctId (IntPtr jnienv, IntPtr native__this)
		{
			// Reads the property through the IPeople interface, so a managed implementation's
			// value goes back to Java as a new string reference.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.DistinctId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls getDistinctId on the People object, not on the client; its key resolves against
		/// the People interface table.
		/// </summary>
		public unsafe string? DistinctId {
			get {
				const string __id = "getDistinctId.()Ljava/lang/String;";
				try {
					// Object result, converted and released by GetString with TransferLocalRef.
					var __rm = _members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for isIdentified.
		/// </summary>
		static Delegate? cb_isIdentified_IsIdentified_Z;
#pragma warning disable 0169
		static Delegate GetIsIdentifiedHandler ()
		{
			if (cb_isIdentified_IsIdentified_Z is null)
				cb_isIdentified_IsIdentified_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsIdentified);
			return cb_isIdentified_IsIdentified_Z;
		}

		static bool n_IsIdentified (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsIdentified;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only boolean from Java's isIdentified; Z maps to bool.
		/// </summary>
		public unsafe bool IsIdentified {
			get {
				const string __id = "isIdentified.()Z";
				try {
					var __rm = _members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for append.
		/// </summary>
		static Delegate? cb_append_Append_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
		static Delegate GetAppend_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_append_Append_Ljava_lang_String_Ljava_lang_Object__V is null)
				cb_append_Append_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Append_Ljava_lang_String_Ljava_lang_Object_);
			return cb_append_Append_Ljava_lang_String_Ljava_lang_Object__V;
		}

		static void n_Append_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.Append (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// The name is an owned local reference, while value is borrowed and kept alive.
		/// </summary>
		public unsafe void Append (string? name, global::Java.Lang.Object? value)
		{
			const string __id = "append.(Ljava/lang/String;Ljava/lang/Object;)V";
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : value.Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Delegate cache for clearCharges.
		/// </summary>
		static Delegate? cb_clearCharges_ClearCharges_V;
#pragma warning disable 0169
		static Delegate GetClearChargesHandler ()
		{
			if (cb_clearCharges_ClearCharges_V is null)
				cb_clearCharges_ClearCharges_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ClearCharges);
			return cb_clearCharges_ClearCharges_V;
		}

		static void n_ClearCharges (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearCharges ();
		}
#pragma warning restore 0169

		/// <summary>
		/// No arguments; invoked through the interface table with a null argument pointer.
		/// </summary>
		public unsafe void ClearCharges ()
		{
			const string __id = "clearCharges.()V";
			try {
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for deleteUser.
		/// </summary>
		static Delegate? cb_deleteUser_DeleteUser_V;
#pragma warning disable 0169
		static Delegate GetDeleteUserHandler ()
		{
			if (cb_deleteUser_DeleteUser_V is null)
				cb_deleteUser_DeleteUser_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DeleteUser);
			return cb_deleteUser_DeleteUser_V;
		}

		static void n_DeleteUser (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DeleteUser ();
		}
#pragma warning restore 0169

		/// <summary>
		/// No arguments, like ClearCharges.
		/// </summary>
		public unsafe void DeleteUser ()
		{
			const string __id = "deleteUser.()V";
			try {
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for People.identify(String).
		/// </summary>
		static Delegate? cb_identify_Identify_Ljava_lang_String__V;
#pragma warning disable 0169
		[Obsolete]
		static Delegate GetIdentify_Ljava_lang_String_Handler ()
		{
			if (cb_identify_Identify_Ljava_lang_String__V is null)
				cb_identify_Identify_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Identify_Ljava_lang_String_);
			return cb_identify_Identify_Ljava_lang_String__V;
		}

		[Obsolete]
		static void n_Identify_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Identify (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The interface marks Identify obsolete, but this implementation still calls the Java
		/// method the same way.
		/// </summary>
		public unsafe void Identify (string? distinctId)
		{
			const string __id = "identify.(Ljava/lang/String;)V";
			IntPtr native_distinctId = JNIEnv.NewString (distinctId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_distinctId);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_distinctId);
			}
		}

		/// <summary>
		/// Delegate cache for increment(String, double).
		/// </summary>
		static Delegate? cb_increment_Increment_Ljava_lang_String_D_V;
#pragma warning disable 0169
		static Delegate GetIncrement_Ljava_lang_String_DHandler ()
		{
			if (cb_increment_Increment_Ljava_lang_String_D_V is null)
				cb_increment_Increment_Ljava_lang_String_D_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLD_V) n_Increment_Ljava_lang_String_D);
			return cb_increment_Increment_Ljava_lang_String_D_V;
		}

		/// <summary>
		/// PPLD_V means a string reference and a double in, with a void result; p1 arrives as a
		/// .NET double with no conversion.
		/// </summary>
		static void n_Increment_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Increment (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Descriptor (Ljava/lang/String;D)V puts the name first and the amount second; for example
		/// Increment(name, 2.5) sends 2.5 as a jdouble.
		/// </summary>
		public unsafe void Increment (string? name, double increment)
		{
			const string __id = "increment.(Ljava/lang/String;D)V";
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (increment);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Delegate cache for increment(Map).
		/// </summary>
		static Delegate? cb_increment_Increment_Ljava_util_Map__V;
#pragma warning disable 0169
		static Delegate GetIncrement_Ljava_util_Map_Handler ()
		{
			if (cb_increment_Increment_Ljava_util_Map__V is null)
				cb_increment_Increment_Ljava_util_Map__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Increment_Ljava_util_Map_);
			return cb_increment_Increment_Ljava_util_Map__V;
		}

		static void n_Increment_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java's Map is read with Java.Lang.Number values, the type that every boxed Java
			// number shares.
			var p0 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Number>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Increment (p0);
		}
#pragma warning restore 0169

		public unsafe void Increment (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Number>? properties)
		{
			const string __id = "increment.(Ljava/util/Map;)V";
			// Values must be Java.Lang.Number wrappers such as new Java.Lang.Integer(3) or new
			// Java.Lang.Double(2.5), not .NET numbers; the Map reference made here is deleted in
			// finally.
			IntPtr native_properties = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Number>.ToLocalJniHandle (properties);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_properties);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_properties);
				GC.KeepAlive (properties);
			}
		}

		/// <summary>
		/// Delegate cache for merge.
		/// </summary>
		static Delegate? cb_merge_Merge_Ljava_lang_String_Lorg_json_JSONObject__V;
#pragma warning disable 0169
		static Delegate GetMerge_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			if (cb_merge_Merge_Ljava_lang_String_Lorg_json_JSONObject__V is null)
				cb_merge_Merge_Ljava_lang_String_Lorg_json_JSONObject__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Merge_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_merge_Merge_Ljava_lang_String_Lorg_json_JSONObject__V;
		}

		static void n_Merge_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.Merge (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// The property name becomes an owned reference, and updates is passed as a borrowed
		/// JSONObject handle.
		/// </summary>
		public unsafe void Merge (string? property, global::Org.Json.JSONObject? updates)
		{
			const string __id = "merge.(Ljava/lang/String;Lorg/json/JSONObject;)V";
			IntPtr native_property = JNIEnv.NewString (property);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_property);
				__args [1] = new JniArgumentValue (updates == null ? IntPtr.Zero : ((global::Java.Lang.Object) updates).Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_property);
				GC.KeepAlive (updates);
			}
		}

		/// <summary>
		/// Delegate cache for People.remove; IGroupInvoker has its own field of the same name.
		/// </summary>
		static Delegate? cb_remove_Remove_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
		static Delegate GetRemove_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_remove_Remove_Ljava_lang_String_Ljava_lang_Object__V is null)
				cb_remove_Remove_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Remove_Ljava_lang_String_Ljava_lang_Object_);
			return cb_remove_Remove_Ljava_lang_String_Ljava_lang_Object__V;
		}

		static void n_Remove_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.Remove (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same marshalling as Group's Remove, run against the People interface.
		/// </summary>
		public unsafe void Remove (string? name, global::Java.Lang.Object? value)
		{
			const string __id = "remove.(Ljava/lang/String;Ljava/lang/Object;)V";
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : value.Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Delegate cache for People.set(String, Object).
		/// </summary>
		static Delegate? cb_set_Set_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
		static Delegate GetSet_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_set_Set_Ljava_lang_String_Ljava_lang_Object__V is null)
				cb_set_Set_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Set_Ljava_lang_String_Ljava_lang_Object_);
			return cb_set_Set_Ljava_lang_String_Ljava_lang_Object__V;
		}

		static void n_Set_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.Set (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Owned name reference, borrowed value handle.
		/// </summary>
		public unsafe void Set (string? propertyName, global::Java.Lang.Object? property)
		{
			const string __id = "set.(Ljava/lang/String;Ljava/lang/Object;)V";
			IntPtr native_propertyName = JNIEnv.NewString (propertyName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_propertyName);
				__args [1] = new JniArgumentValue (property == null ? IntPtr.Zero : property.Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_propertyName);
				GC.KeepAlive (property);
			}
		}

		/// <summary>
		/// Delegate cache for People.set(JSONObject).
		/// </summary>
		static Delegate? cb_set_Set_Lorg_json_JSONObject__V;
#pragma warning disable 0169
		static Delegate GetSet_Lorg_json_JSONObject_Handler ()
		{
			if (cb_set_Set_Lorg_json_JSONObject__V is null)
				cb_set_Set_Lorg_json_JSONObject__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Set_Lorg_json_JSONObject_);
			return cb_set_Set_Lorg_json_JSONObject__V;
		}

		static void n_Set_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Set (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// One borrowed JSONObject handle and nothing to delete.
		/// </summary>
		public unsafe void Set (global::Org.Json.JSONObject? properties)
		{
			const string __id = "set.(Lorg/json/JSONObject;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (properties == null ? IntPtr.Zero : ((global::Java.Lang.Object) properties).Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (properties);
			}
		}

		/// <summary>
		/// Delegate cache for People.setMap.
		/// </summary>
		static Delegate? cb_setMap_SetMap_Ljava_util_Map__V;
#pragma warning disable 0169
		static Delegate GetSetMap_Ljava_util_Map_Handler ()
		{
			if (cb_setMap_SetMap_Ljava_util_Map__V is null)
				cb_setMap_SetMap_Ljava_util_Map__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMap_Ljava_util_Map_);
			return cb_setMap_SetMap_Ljava_util_Map__V;
		}

		static void n_SetMap_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetMap (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Owned Map local reference, deleted in finally.
		/// </summary>
		public unsafe void SetMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? properties)
		{
			const string __id = "setMap.(Ljava/util/Map;)V";
			IntPtr native_properties = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (properties);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_properties);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_properties);
				GC.KeepAlive (properties);
			}
		}

		/// <summary>
		/// Delegate cache for People.setOnce(String, Object).
		/// </summary>
		static Delegate? cb_setOnce_SetOnce_Ljava_lang_String_Ljava_lang_Object__V;
#pragma warning disable 0169
		static Delegate GetSetOnce_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_setOnce_SetOnce_Ljava_lang_String_Ljava_lang_Object__V is null)
				cb_setOnce_SetOnce_Ljava_lang_String_Ljava_lang_Object__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetOnce_Ljava_lang_String_Ljava_lang_Object_);
			return cb_setOnce_SetOnce_Ljava_lang_String_Ljava_lang_Object__V;
		}

		static void n_SetOnce_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.SetOnce (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same as Set(string, Object) except for the Java method name.
		/// </summary>
		public unsafe void SetOnce (string? propertyName, global::Java.Lang.Object? property)
		{
			const string __id = "setOnce.(Ljava/lang/String;Ljava/lang/Object;)V";
			IntPtr native_propertyName = JNIEnv.NewString (propertyName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_propertyName);
				__args [1] = new JniArgumentValue (property == null ? IntPtr.Zero : property.Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_propertyName);
				GC.KeepAlive (property);
			}
		}

		/// <summary>
		/// Delegate cache for People.setOnce(JSONObject).
		/// </summary>
		static Delegate? cb_setOnce_SetOnce_Lorg_json_JSONObject__V;
#pragma warning disable 0169
		static Delegate GetSetOnce_Lorg_json_JSONObject_Handler ()
		{
			if (cb_setOnce_SetOnce_Lorg_json_JSONObject__V is null)
				cb_setOnce_SetOnce_Lorg_json_JSONObject__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOnce_Lorg_json_JSONObject_);
			return cb_setOnce_SetOnce_Lorg_json_JSONObject__V;
		}

		static void n_SetOnce_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetOnce (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same as Set(JSONObject) except for the Java method name.
		/// </summary>
		public unsafe void SetOnce (global::Org.Json.JSONObject? properties)
		{
			const string __id = "setOnce.(Lorg/json/JSONObject;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (properties == null ? IntPtr.Zero : ((global::Java.Lang.Object) properties).Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (properties);
			}
		}

		/// <summary>
		/// Delegate cache for People.setOnceMap.
		/// </summary>
		static Delegate? cb_setOnceMap_SetOnceMap_Ljava_util_Map__V;
#pragma warning disable 0169
		static Delegate GetSetOnceMap_Ljava_util_Map_Handler ()
		{
			if (cb_setOnceMap_SetOnceMap_Ljava_util_Map__V is null)
				cb_setOnceMap_SetOnceMap_Ljava_util_Map__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOnceMap_Ljava_util_Map_);
			return cb_setOnceMap_SetOnceMap_Ljava_util_Map__V;
		}

		static void n_SetOnceMap_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.SetOnceMap (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Map variant of SetOnce, with an owned Map reference that is deleted after the call.
		/// </summary>
		public unsafe void SetOnceMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? properties)
		{
			const string __id = "setOnceMap.(Ljava/util/Map;)V";
			IntPtr native_properties = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (properties);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_properties);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_properties);
				GC.KeepAlive (properties);
			}
		}

		/// <summary>
		/// Delegate cache for trackCharge; the D before the L in the name is the leading double.
		/// </summary>
		static Delegate? cb_trackCharge_TrackCharge_DLorg_json_JSONObject__V;
#pragma warning disable 0169
		static Delegate GetTrackCharge_DLorg_json_JSONObject_Handler ()
		{
			if (cb_trackCharge_TrackCharge_DLorg_json_JSONObject__V is null)
				cb_trackCharge_TrackCharge_DLorg_json_JSONObject__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPDL_V) n_TrackCharge_DLorg_json_JSONObject_);
			return cb_trackCharge_TrackCharge_DLorg_json_JSONObject__V;
		}

		/// <summary>
		/// PPDL_V puts the double before the object reference, so p0 is the amount and native_p1
		/// the JSONObject.
		/// </summary>
		static void n_TrackCharge_DLorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, double p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.TrackCharge (p0, p1);
		}
#pragma warning restore 0169

		public unsafe void TrackCharge (double amount, global::Org.Json.JSONObject? properties)
		{
			const string __id = "trackCharge.(DLorg/json/JSONObject;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// amount fills slot 0 as a jdouble and properties fills slot 1, matching
				// (DLorg/json/JSONObject;)V, where D and L sit side by side with no separator.
				__args [0] = new JniArgumentValue (amount);
				__args [1] = new JniArgumentValue (properties == null ? IntPtr.Zero : ((global::Java.Lang.Object) properties).Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (properties);
			}
		}

		/// <summary>
		/// Delegate cache for People.union.
		/// </summary>
		static Delegate? cb_union_Union_Ljava_lang_String_Lorg_json_JSONArray__V;
#pragma warning disable 0169
		static Delegate GetUnion_Ljava_lang_String_Lorg_json_JSONArray_Handler ()
		{
			if (cb_union_Union_Ljava_lang_String_Lorg_json_JSONArray__V is null)
				cb_union_Union_Ljava_lang_String_Lorg_json_JSONArray__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Union_Ljava_lang_String_Lorg_json_JSONArray_);
			return cb_union_Union_Ljava_lang_String_Lorg_json_JSONArray__V;
		}

		static void n_Union_Ljava_lang_String_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.Union (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Owned name reference, borrowed JSONArray handle.
		/// </summary>
		public unsafe void Union (string? name, global::Org.Json.JSONArray? value)
		{
			const string __id = "union.(Ljava/lang/String;Lorg/json/JSONArray;)V";
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Delegate cache for People.unset.
		/// </summary>
		static Delegate? cb_unset_Unset_Ljava_lang_String__V;
#pragma warning disable 0169
		static Delegate GetUnset_Ljava_lang_String_Handler ()
		{
			if (cb_unset_Unset_Ljava_lang_String__V is null)
				cb_unset_Unset_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Unset_Ljava_lang_String_);
			return cb_unset_Unset_Ljava_lang_String__V;
		}

		static void n_Unset_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Unset (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Only a name goes across; its reference is freed in finally.
		/// </summary>
		public unsafe void Unset (string? name)
		{
			const string __id = "unset.(Ljava/lang/String;)V";
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				_members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Delegate cache for withIdentity; the name ends with the People return type.
		/// </summary>
		static Delegate? cb_withIdentity_WithIdentity_Ljava_lang_String__Lcom_mixpanel_android_mpmetrics_MixpanelAPI_People_;
#pragma warning disable 0169
		static Delegate GetWithIdentity_Ljava_lang_String_Handler ()
		{
			if (cb_withIdentity_WithIdentity_Ljava_lang_String__Lcom_mixpanel_android_mpmetrics_MixpanelAPI_People_ is null)
				cb_withIdentity_WithIdentity_Ljava_lang_String__Lcom_mixpanel_android_mpmetrics_MixpanelAPI_People_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithIdentity_Ljava_lang_String_);
			return cb_withIdentity_WithIdentity_Ljava_lang_String__Lcom_mixpanel_android_mpmetrics_MixpanelAPI_People_;
		}

		/// <summary>
		/// PPL_L means one string in and one object out; the IPeople the implementation returns
		/// goes back to Java through ToLocalJniHandle.
		/// </summary>
		static IntPtr n_WithIdentity_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithIdentity (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns a People object for the given distinct id, wrapped like MixpanelAPI.People by
		/// reusing a peer or building a new IPeopleInvoker.
		/// </summary>
		public unsafe global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople? WithIdentity (string? distinctId)
		{
			const string __id = "withIdentity.(Ljava/lang/String;)Lcom/mixpanel/android/mpmetrics/MixpanelAPI$People;";
			IntPtr native_distinctId = JNIEnv.NewString (distinctId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_distinctId);
				var __rm = _members_com_mixpanel_android_mpmetrics_MixpanelAPI_People.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// With TransferLocalRef the wrapper takes over the returned reference.
				return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_distinctId);
			}
		}

	}

	/// <summary>
	/// A Group object keeps group properties within groups.
	/// </summary>
	[global::Android.Runtime.Register ("com/mixpanel/android/mpmetrics/MixpanelAPI$Group", "", "Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker")]
	public interface IGroup : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The third Register string has the form handler:type, assembly. When a managed class
		/// implements IGroup, the runtime uses it to find GetDeleteGroupHandler on IGroupInvoker in
		/// that assembly, so renaming the invoker or the assembly means changing every such string.
		/// </summary>
		[global::Android.Runtime.Register ("deleteGroup", "()V", "GetDeleteGroupHandler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker, RenvaRex.Core.Kotlin")]
		void DeleteGroup ();

		/// <summary>
		/// Named p0 and p1 here while IGroupInvoker.Remove uses property and value; implementations
		/// may rename parameters, and named arguments follow the type the call is made through.
		/// </summary>
		[global::Android.Runtime.Register ("remove", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetRemove_Ljava_lang_String_Ljava_lang_Object_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker, RenvaRex.Core.Kotlin")]
		void Remove (string? p0, global::Java.Lang.Object? p1);

		/// <summary>
		/// The two set overloads share the Java name set and are told apart by their descriptors
		/// and their own handlers.
		/// </summary>
		[global::Android.Runtime.Register ("set", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetSet_Ljava_lang_String_Ljava_lang_Object_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker, RenvaRex.Core.Kotlin")]
		void Set (string? p0, global::Java.Lang.Object? p1);

		[global::Android.Runtime.Register ("set", "(Lorg/json/JSONObject;)V", "GetSet_Lorg_json_JSONObject_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker, RenvaRex.Core.Kotlin")]
		void Set (global::Org.Json.JSONObject? p0);

		/// <summary>
		/// Map-based counterpart of Set(JSONObject), taking a managed dictionary.
		/// </summary>
		[global::Android.Runtime.Register ("setMap", "(Ljava/util/Map;)V", "GetSetMap_Ljava_util_Map_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker, RenvaRex.Core.Kotlin")]
		void SetMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0);

		[global::Android.Runtime.Register ("setOnce", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetSetOnce_Ljava_lang_String_Ljava_lang_Object_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker, RenvaRex.Core.Kotlin")]
		void SetOnce (string? p0, global::Java.Lang.Object? p1);

		[global::Android.Runtime.Register ("setOnce", "(Lorg/json/JSONObject;)V", "GetSetOnce_Lorg_json_JSONObject_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker, RenvaRex.Core.Kotlin")]
		void SetOnce (global::Org.Json.JSONObject? p0);

		[global::Android.Runtime.Register ("setOnceMap", "(Ljava/util/Map;)V", "GetSetOnceMap_Ljava_util_Map_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker, RenvaRex.Core.Kotlin")]
		void SetOnceMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0);

		/// <summary>
		/// union takes a JSONArray of values for the named property.
		/// </summary>
		[global::Android.Runtime.Register ("union", "(Ljava/lang/String;Lorg/json/JSONArray;)V", "GetUnion_Ljava_lang_String_Lorg_json_JSONArray_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker, RenvaRex.Core.Kotlin")]
		void Union (string? p0, global::Org.Json.JSONArray? p1);

		/// <summary>
		/// Takes only a property name.
		/// </summary>
		[global::Android.Runtime.Register ("unset", "(Ljava/lang/String;)V", "GetUnset_Ljava_lang_String_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IGroupInvoker, RenvaRex.Core.Kotlin")]
		void Unset (string? p0);

	}

	/// <summary>
	/// Mixpanel People Analytics interface.
	/// <para>
	/// Instances of this class, available via {@code mixpanel.getPeople()}, provide
	/// access to a variety of special People Analytics features.
	/// </para>
	/// </summary>
	[global::Android.Runtime.Register ("com/mixpanel/android/mpmetrics/MixpanelAPI$People", "", "Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker")]
	public interface IPeople : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// Getter only; the Register attribute sits on get because Java exposes this as the method
		/// getDistinctId().
		/// </summary>
		string? DistinctId {
			[global::Android.Runtime.Register ("getDistinctId", "()Ljava/lang/String;", "GetGetDistinctIdHandler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
			get;
		}

		/// <summary>
		/// Boolean getter bound to isIdentified.
		/// </summary>
		bool IsIdentified {
			[global::Android.Runtime.Register ("isIdentified", "()Z", "GetIsIdentifiedHandler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
			get;
		}

		[global::Android.Runtime.Register ("append", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetAppend_Ljava_lang_String_Ljava_lang_Object_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void Append (string? p0, global::Java.Lang.Object? p1);

		/// <summary>
		/// No-argument methods such as ClearCharges and DeleteUser still need handlers so that Java
		/// calls reach a managed implementation.
		/// </summary>
		[global::Android.Runtime.Register ("clearCharges", "()V", "GetClearChargesHandler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void ClearCharges ();

		[global::Android.Runtime.Register ("deleteUser", "()V", "GetDeleteUserHandler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void DeleteUser ();

		/// <summary>
		/// Marks Identify obsolete on the interface, so callers using it through IPeople get an
		/// obsolete warning; the Java call itself still goes through.
		/// </summary>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("identify", "(Ljava/lang/String;)V", "GetIdentify_Ljava_lang_String_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void Identify (string? p0);

		/// <summary>
		/// There are two increment overloads: one takes a single name with a double, the other a
		/// map of names to Java numbers.
		/// </summary>
		[global::Android.Runtime.Register ("increment", "(Ljava/lang/String;D)V", "GetIncrement_Ljava_lang_String_DHandler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void Increment (string? p0, double p1);

		[global::Android.Runtime.Register ("increment", "(Ljava/util/Map;)V", "GetIncrement_Ljava_util_Map_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void Increment (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Number>? p0);

		[global::Android.Runtime.Register ("merge", "(Ljava/lang/String;Lorg/json/JSONObject;)V", "GetMerge_Ljava_lang_String_Lorg_json_JSONObject_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void Merge (string? p0, global::Org.Json.JSONObject? p1);

		[global::Android.Runtime.Register ("remove", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetRemove_Ljava_lang_String_Ljava_lang_Object_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void Remove (string? p0, global::Java.Lang.Object? p1);

		[global::Android.Runtime.Register ("set", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetSet_Ljava_lang_String_Ljava_lang_Object_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void Set (string? p0, global::Java.Lang.Object? p1);

		[global::Android.Runtime.Register ("set", "(Lorg/json/JSONObject;)V", "GetSet_Lorg_json_JSONObject_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void Set (global::Org.Json.JSONObject? p0);

		[global::Android.Runtime.Register ("setMap", "(Ljava/util/Map;)V", "GetSetMap_Ljava_util_Map_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void SetMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0);

		[global::Android.Runtime.Register ("setOnce", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetSetOnce_Ljava_lang_String_Ljava_lang_Object_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void SetOnce (string? p0, global::Java.Lang.Object? p1);

		[global::Android.Runtime.Register ("setOnce", "(Lorg/json/JSONObject;)V", "GetSetOnce_Lorg_json_JSONObject_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void SetOnce (global::Org.Json.JSONObject? p0);

		[global::Android.Runtime.Register ("setOnceMap", "(Ljava/util/Map;)V", "GetSetOnceMap_Ljava_util_Map_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void SetOnceMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0);

		/// <summary>
		/// The descriptor starts with D, so amount comes before the properties object.
		/// </summary>
		[global::Android.Runtime.Register ("trackCharge", "(DLorg/json/JSONObject;)V", "GetTrackCharge_DLorg_json_JSONObject_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void TrackCharge (double p0, global::Org.Json.JSONObject? p1);

		[global::Android.Runtime.Register ("union", "(Ljava/lang/String;Lorg/json/JSONArray;)V", "GetUnion_Ljava_lang_String_Lorg_json_JSONArray_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void Union (string? p0, global::Org.Json.JSONArray? p1);

		[global::Android.Runtime.Register ("unset", "(Ljava/lang/String;)V", "GetUnset_Ljava_lang_String_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		void Unset (string? p0);

		/// <summary>
		/// Returns another IPeople, so further calls can be chained onto the People object for the
		/// given distinct id.
		/// </summary>
		[global::Android.Runtime.Register ("withIdentity", "(Ljava/lang/String;)Lcom/mixpanel/android/mpmetrics/MixpanelAPI$People;", "GetWithIdentity_Ljava_lang_String_Handler:Com.Mixpanel.Android.Mpmetrics.MixpanelAPI/IPeopleInvoker, RenvaRex.Core.Kotlin")]
		global::Com.Mixpanel.Android.Mpmetrics.MixpanelAPI.IPeople? WithIdentity (string? p0);

	}
}
