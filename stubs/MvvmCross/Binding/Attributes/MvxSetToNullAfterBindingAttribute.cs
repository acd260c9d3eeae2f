// Stand-in for MvvmCross (not served by NuGet here): marks a target property that is set to null when its binding is disposed.
namespace MvvmCross.Binding.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public class MvxSetToNullAfterBindingAttribute : Attribute
{
}
