using System.Threading;
using MvvmCross.Navigation.EventArguments;

namespace RenvaRex.Core.CustomMvx
{
    /// <summary>
    /// Navigation arguments used when a tab page loads its view model; they carry the page's token
    /// so the view model can stop its work when the page goes away.
    /// </summary>
    public class PageOpenEventArgs : MvxNavigateEventArgs, IPageOpenEventArgs
    {
        public PageOpenEventArgs(CancellationToken parentCancellationToken)
            : base(NavigationMode.Show)
        {
            ParentCancellationToken = parentCancellationToken;
        }

        public CancellationToken ParentCancellationToken { get; }
    }
}
