// Stand-in for MvvmCross (not served by NuGet here): the base of hints that change the presentation.
namespace MvvmCross.ViewModels;

public abstract class MvxPresentationHint
{
    protected MvxPresentationHint()
        : this(new MvxBundle())
    {
    }

    protected MvxPresentationHint(MvxBundle body)
    {
        Body = body;
    }

    public MvxBundle Body { get; private set; }
}
