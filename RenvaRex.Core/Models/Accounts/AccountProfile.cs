using System;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Accounts
{
	/// <summary>
	/// Profile part of an account response, saved to preferences after sign-in.
	/// </summary>
	public class AccountProfile
	{
		public string Id { get; set; }

		public string UserName { get; set; }

		public string Email { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public Media ProfileMedia { get; set; }

		public bool IsAccountVerified { get; set; }

		public DateTime? RegistrationDate { get; set; }

		public bool CanUploadVideo { get; set; }
	}
}
