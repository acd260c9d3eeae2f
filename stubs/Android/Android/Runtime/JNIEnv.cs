// Stand-in for Mono.Android (no Android workload here): Android.Runtime.JNIEnv; there is no Java VM, so references are plain fake handles.
using Java.Interop;

namespace Android.Runtime;

public static class JNIEnv
{
    public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : JniObjectReference.NewFake().Handle;

    /// <summary>
    /// Always null here, where Mono.Android converts the Java string behind the handle.
    /// </summary>
    public static string GetString(IntPtr value, JniHandleOwnership transfer) => null;

    public static IntPtr NewArray<T>(T[] array) => array == null ? IntPtr.Zero : JniObjectReference.NewFake().Handle;

    public static void CopyArray<T>(IntPtr src, T[] dest)
    {
    }

    public static void CopyArray<T>(T[] src, IntPtr dest)
    {
    }

    public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;

    public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

    public static void DeleteLocalRef(IntPtr jobject)
    {
    }

    public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;

    public static void DeleteGlobalRef(IntPtr jobject)
    {
    }

    public static IntPtr GetObjectClass(IntPtr jobject) => IntPtr.Zero;

    /// <summary>
    /// Always true here, where JNI checks the object's class.
    /// </summary>
    public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => true;

    public static string GetClassNameFromInstance(IntPtr jobject) => null;

    public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => JniObjectReference.NewFake().Handle;

    public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
    {
    }

    public static IntPtr StartCreateInstance(string jniClassName, string signature) => JniObjectReference.NewFake().Handle;

    public static void FinishCreateInstance(IntPtr instance, string signature)
    {
    }
}
