namespace RenvaRex.Core.Models.SignUp;

/// <summary>
/// What the sign-up steps collect, handed from one step to the next.
/// </summary>
public class RegistrationModel
{
  public string FirstName { get; set; }

  public string LastName { get; set; }

  public string Username { get; set; }

  public string Password { get; set; }

  public string Email { get; set; }
}
