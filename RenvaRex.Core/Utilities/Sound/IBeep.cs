/*
 * Plays a beep; canQueue defaults to true when not passed.
 */
namespace RenvaRex.Core.Utilities.Sound;

public interface IBeep
{
    void Play(bool canQueue = true);
}
