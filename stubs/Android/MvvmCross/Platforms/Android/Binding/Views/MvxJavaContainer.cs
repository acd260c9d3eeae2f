// Stand-in for MvvmCross's Android platform (no Android workload here): MvxJavaContainer<T>, a .NET item handed out where Android wants a Java object.
namespace MvvmCross.Platforms.Android.Binding.Views;

public class MvxJavaContainer<T> : Java.Lang.Object
{
    public MvxJavaContainer(T theObject)
    {
        Object = theObject;
    }

    public T Object { get; }
}
