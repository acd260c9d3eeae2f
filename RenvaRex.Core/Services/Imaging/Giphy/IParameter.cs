namespace RenvaRex.Core.Services.Imaging.Giphy;

/// <summary>
/// Marker for request parameters; each parameter interface adds its own query values.
/// </summary>
public interface IParameter
{
}
