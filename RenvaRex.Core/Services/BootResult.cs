/*
 * Gives three outcomes: Confirm, Cancel or Retry.
 */
namespace RenvaRex.Core.Services;

public enum BootResult
{
    Confirm,
    Cancel,
    Retry
}
