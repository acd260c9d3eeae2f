namespace RenvaRex.Core.Primitives;

/// <summary>
/// A short fishing tip: a title and its text.
/// </summary>
public record Tip(string Title, string Text);
