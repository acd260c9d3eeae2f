namespace RenvaRex.Core.Utilities;

/// <summary>
/// A colour handed from the view models to the views. Records, so two colours with the same
/// values are equal.
/// </summary>
public abstract record FAColor;
