/*
 * Takes a media outbox through a setter, and asynchronously saves a login response or an account
 * profile to preferences.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Accounts;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Services.MediaUploader;

namespace RenvaRex.Core.Utilities;

public interface ILoginResponsePreferencesHelper
{
  void SetMediaOutbox(IMediaOutbox mediaOutbox);

  Task SaveLoginResponseToPreferences(LoginResponse loginResponse);

  Task SaveAccountProfileToPreferences(AccountProfile accountProfile);
}
