// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.Credentials.Credential.Builder.

namespace Android.Gms.Auth.Api.Credentials;

public sealed partial class Credential
{
    public sealed class Builder : Java.Lang.Object
    {
        readonly string _id;
        string _password;

        public Builder(string id)
        {
            _id = id;
        }

        public Builder SetPassword(string password)
        {
            _password = password;
            return this;
        }

        public Credential Build() => new Credential(_id, _password);
    }
}
