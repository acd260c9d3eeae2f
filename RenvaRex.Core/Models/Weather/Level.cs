/*
 * One gauge reading: a decimal value with the date it applies to.
 */
using System;
using Newtonsoft.Json;

namespace RenvaRex.Core.Models.Weather;

public class Level
{
  public DateTime Date { get; set; }

  public decimal Value { get; set; }
}
