// Stand-in for MvvmCross (not served by NuGet here): the two-way binding to a property with a "<Name>Changed" event.
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target;

/// <summary>
/// Two-way by default: the changed event reports the property's current value.
/// </summary>
public class MvxWithEventPropertyInfoTargetBinding : MvxPropertyInfoTargetBinding
{
    private readonly EventInfo _changedEvent;
    private Delegate _handler;

    public MvxWithEventPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo, EventInfo changedEvent)
        : base(target, targetPropertyInfo)
    {
        _changedEvent = changedEvent;
    }

    public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

    public override void SubscribeToEvents()
    {
        if (Target == null || _handler != null)
        {
            return;
        }

        _handler = MvxEventHandlerFactory.Create(_changedEvent.EventHandlerType, () => FireValueChanged(TargetPropertyInfo.GetValue(Target)));
        _changedEvent.AddEventHandler(Target, _handler);
    }

    protected override void Dispose(bool isDisposing)
    {
        if (isDisposing && _handler != null && Target != null)
        {
            _changedEvent.RemoveEventHandler(Target, _handler);
            _handler = null;
        }

        base.Dispose(isDisposing);
    }
}
