// Stand-in for the Microsoft sign-in service, which is not rebuilt here (no network): it makes a
// sign-in code, shows it through ShowAuthenticationForm and completes at once, giving the account
// an AccountId.
using System;
using System.Threading.Tasks;
using Entities;

namespace SystemShared.Authentication
{
    public class MicrosoftAuthentication
    {
        public MicrosoftAuthentication(IntegrationAccount account)
        {
            IntegrationAccount = account;
        }

        /// <summary>The account signed in to; its ApiKey is the tenant id.</summary>
        public IntegrationAccount IntegrationAccount { get; }

        /// <summary>Shows the user the code to enter at sign-in.</summary>
        public Action<string> ShowAuthenticationForm { get; set; }

        public Task Authenticate()
        {
            ShowAuthenticationForm?.Invoke(Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant());
            IntegrationAccount.AccountId = "user-" + Guid.NewGuid().ToString("N").Substring(0, 6) + "@" + IntegrationAccount.ApiKey;
            return Task.CompletedTask;
        }
    }
}
