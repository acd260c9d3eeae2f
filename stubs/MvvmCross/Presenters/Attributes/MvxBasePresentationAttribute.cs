// Stand-in for MvvmCross (not served by NuGet here): the base of attributes that say how a view is presented.
namespace MvvmCross.Presenters.Attributes;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public abstract class MvxBasePresentationAttribute : Attribute
{
    public Type ViewModelType { get; set; }

    public Type ViewType { get; set; }
}
