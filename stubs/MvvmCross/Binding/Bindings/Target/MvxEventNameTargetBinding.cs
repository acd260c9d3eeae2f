// Stand-in for MvvmCross (not served by NuGet here): binds a view event (e.g. "Click") to a command.
using System.Reflection;
using System.Windows.Input;

namespace MvvmCross.Binding.Bindings.Target;

/// <summary>
/// When the event fires, the bound command runs if it can execute.
/// </summary>
public class MvxEventNameTargetBinding : MvxTargetBinding
{
    private readonly EventInfo _targetEvent;
    private Delegate _handler;
    private ICommand _currentCommand;

    public MvxEventNameTargetBinding(object target, EventInfo targetEvent)
        : base(target)
    {
        _targetEvent = targetEvent;
        _handler = MvxEventHandlerFactory.Create(targetEvent.EventHandlerType, OnTargetEvent);
        targetEvent.AddEventHandler(target, _handler);
    }

    public override Type TargetType => typeof(ICommand);

    public override void SetValue(object value)
    {
        _currentCommand = value as ICommand;
    }

    private void OnTargetEvent()
    {
        if (_currentCommand?.CanExecute(null) == true)
        {
            _currentCommand.Execute(null);
        }
    }

    protected override void Dispose(bool isDisposing)
    {
        if (isDisposing && _handler != null && Target != null)
        {
            _targetEvent.RemoveEventHandler(Target, _handler);
            _handler = null;
        }

        base.Dispose(isDisposing);
    }
}
