/*
 * Gives event-to-command bindings a shared base: the constructor attaches the subclass's event
 * handler at once, SetValue keeps the latest command pushed from the view model, and
 * TriggerCommand runs that command on each event; disposal detaches the handler.
 */
using System;

using Android.Views;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Commands;

namespace RenvaRex.Droid.CustomBindings
{
    public abstract class GenericCommandTargetBinding<T, TCommand> : MvxTargetBinding<T, TCommand> where T : class
                                                                                                    where TCommand : IMvxCommand
    {
        TCommand _command;
        bool _subscribed;

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public GenericCommandTargetBinding(T target) : base(target)
        {
            // Marks the handler as attached so Dispose knows to detach it.
            _subscribed = true;

            Subscribe();
        }

        protected override void SetValue(TCommand value)
        {
            _command = value;
        }

        protected void TriggerCommand(object sender, EventArgs e)
        {
            // A null command or a CanExecute of false turns the event into a no-op.
            if (_command?.CanExecute() == true)
            {
                _command.Execute();
            }
        }

        protected abstract void Subscribe();
        protected abstract void Unsubscribe();

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            // Clearing the flag makes a second Dispose skip Unsubscribe.
            if (isDisposing && Target != null && _subscribed)
            {
                Unsubscribe();

                _subscribed = false;
            }
        }
    }
}
