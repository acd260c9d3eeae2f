/*
 * Collects a user's profile choices: skill level, fishing styles and fish species as
 * id-description pairs, an optional position with radius, and city, state and country entries
 * keyed by long ids.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Models.SignUp;

public class UserInfo
{
  public Common.IdDescription<int> SkillLevel { get; set; }

  public IEnumerable<Common.IdDescription<int>> FishingStyles { get; set; }

  public IEnumerable<Common.IdDescription<string>> FishSpecies { get; set; }

  public double? Latitude { get; set; }

  public double? Longitude { get; set; }

  public int? Radius { get; set; }

  public Common.IdDescription<long> City { get; set; }
  public Common.IdDescription<long> State { get; set; }
  public Common.IdDescription<long> Country { get; set; }
}
