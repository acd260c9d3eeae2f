namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// One coordinate split into its display parts. Minutes and Seconds are null in the formats
	/// that do not use them; Direction is N, S, E or W.
	/// </summary>
	public class FormattedCoordinate
	{
		public double Degrees { get; set; }

		public double? Minutes { get; set; }

		public double? Seconds { get; set; }

		public string Direction { get; set; }
	}
}
