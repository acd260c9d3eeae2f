/*
 * Declares one async call that deletes all stored data.
 */
namespace RenvaRex.Core.Services;

public interface IDatabaseService
{
    Task DeleteAllDataAsync();
}
