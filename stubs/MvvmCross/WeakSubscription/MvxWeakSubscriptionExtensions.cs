// Stand-in for MvvmCross (not served by NuGet here): the WeakSubscribe helpers.
using System.Windows.Input;
using MvvmCross.Base;
using MvvmCross.ViewModels;

namespace MvvmCross.WeakSubscription;

public static class MvxWeakSubscriptionExtensions
{
    public static MvxWeakEventSubscription<IMvxInteraction, EventArgs> WeakSubscribe(this IMvxInteraction interaction, EventHandler<EventArgs> eventHandler)
        => new MvxWeakEventSubscription<IMvxInteraction, EventArgs>(interaction, nameof(IMvxInteraction.Requested), eventHandler);

    public static MvxWeakEventSubscription<IMvxInteraction<T>, MvxValueEventArgs<T>> WeakSubscribe<T>(this IMvxInteraction<T> interaction, EventHandler<MvxValueEventArgs<T>> eventHandler)
        => new MvxWeakEventSubscription<IMvxInteraction<T>, MvxValueEventArgs<T>>(interaction, nameof(IMvxInteraction<T>.Requested), eventHandler);

    public static MvxWeakEventSubscription<ICommand, EventArgs> WeakSubscribe(this ICommand source, EventHandler<EventArgs> eventHandler)
        => new MvxWeakEventSubscription<ICommand, EventArgs>(source, nameof(ICommand.CanExecuteChanged), eventHandler);

    public static MvxWeakEventSubscription<TSource, EventArgs> WeakSubscribe<TSource>(this TSource source, string eventName, EventHandler eventHandler)
        where TSource : class
        => new MvxWeakEventSubscription<TSource, EventArgs>(source, eventName, eventHandler);

    public static MvxWeakEventSubscription<TSource, TEventArgs> WeakSubscribe<TSource, TEventArgs>(this TSource source, string eventName, EventHandler<TEventArgs> eventHandler)
        where TSource : class
        => new MvxWeakEventSubscription<TSource, TEventArgs>(source, eventName, eventHandler);
}
