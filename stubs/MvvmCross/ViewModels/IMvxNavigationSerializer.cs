// Stand-in for MvvmCross (not served by NuGet here): the serializer that view requests travel through.
using MvvmCross.Base;

namespace MvvmCross.ViewModels;

public interface IMvxNavigationSerializer
{
    IMvxTextSerializer Serializer { get; }
}
