/*
 * Carries a region centre with its integer radius and the coordinate where sign-up took place.
 */
namespace RenvaRex.Core.Models.SignUp;

public class FinalizeRegistrationInfo
{
  public Coordinate Region { get; set; }

  public int RegionRadius { get; set; }

  public Coordinate SignupLocation { get; set; }
}
