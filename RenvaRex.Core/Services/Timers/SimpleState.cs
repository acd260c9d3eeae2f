namespace RenvaRex.Core.Services.Timers;

/// <summary>
/// Turn state that carries only the started and ended flags.
/// </summary>
public class SimpleState : ITurnState
{
    public bool ExecutionStarted { get; set; }

    public bool ExecutionEnded { get; set; }
}
