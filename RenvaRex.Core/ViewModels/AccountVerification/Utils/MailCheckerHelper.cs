using System;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.AccountVerification.Utils
{
    /// <summary>
    /// Fixes a mistyped domain of a well-known mail provider: a domain one letter away from one of
    /// them ("gmial.com", "yaho.com"), or two for domains longer than eight letters ("gnail.con"),
    /// is replaced by it. An address without a user part or domain cannot be fixed; any other
    /// domain is taken as typed.
    /// </summary>
    public class MailCheckerHelper : IMailCheckerHelper
    {
        private static readonly string[] KnownDomains =
        {
            "gmail.com", "yahoo.com", "hotmail.com", "outlook.com", "aol.com", "icloud.com", "live.com",
            "msn.com", "me.com", "mail.com", "ymail.com", "comcast.net", "att.net", "sbcglobal.net",
            "verizon.net", "bellsouth.net", "cox.net", "charter.net", "protonmail.com", "googlemail.com",
        };

        public Task<(string email, EmailState state)> CheckAsync(string email)
        {
            var trimmed = email?.Trim() ?? string.Empty;
            var at = trimmed.LastIndexOf('@');
            if (at <= 0 || at == trimmed.Length - 1)
            {
                return Task.FromResult((trimmed, EmailState.BadInputNotFixed));
            }

            var user = trimmed.Substring(0, at);
            var domain = trimmed.Substring(at + 1).ToLowerInvariant();
            if (KnownDomains.Contains(domain))
            {
                return Task.FromResult((trimmed, EmailState.GoodInput));
            }

            var closest = KnownDomains
                .Select(known => (known, distance: Distance(domain, known)))
                .OrderBy(c => c.distance)
                .First();

            var maxDistance = domain.Length > 8 ? 2 : 1;
            return Task.FromResult(closest.distance <= maxDistance
                ? ($"{user}@{closest.known}", EmailState.BadInputFixed)
                : (trimmed, EmailState.GoodInput));
        }

        /// <summary>
        /// Edit distance counting a swap of two neighbouring letters as one edit.
        /// </summary>
        private static int Distance(string a, string b)
        {
            var d = new int[a.Length + 1, b.Length + 1];
            for (var i = 0; i <= a.Length; i++) d[i, 0] = i;
            for (var j = 0; j <= b.Length; j++) d[0, j] = j;

            for (var i = 1; i <= a.Length; i++)
            {
                for (var j = 1; j <= b.Length; j++)
                {
                    var cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + cost);
                    if (i > 1 && j > 1 && a[i - 1] == b[j - 2] && a[i - 2] == b[j - 1])
                    {
                        d[i, j] = Math.Min(d[i, j], d[i - 2, j - 2] + 1);
                    }
                }
            }

            return d[a.Length, b.Length];
        }
    }
}
