using System;

namespace RenvaRex.Core.Services.WebApi
{
	/// <summary>
	/// One forecast reading: when it applies, its value and, for conditions, a description.
	/// </summary>
	public class Measure
	{
		public DateTime? Date { get; set; }

		public double? Value { get; set; }

		public string Description { get; set; }
	}
}
