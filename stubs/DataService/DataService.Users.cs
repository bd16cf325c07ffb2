// Stand-in for the data service (see DataService.cs): what the user editor reads and saves.
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;

namespace Proxies
{
    public partial class DataService
    {
        public List<EmailHostsView> EmailHosts { get; } = new List<EmailHostsView>();
        public List<Agency> Agencies { get; } = new List<Agency>();
        public List<UsersView> CSRs { get; } = new List<UsersView>();
        public List<UsersView> Producers { get; } = new List<UsersView>();
        public List<FileFolder> FileFolders { get; } = new List<FileFolder>();
        public List<IntegrationAccount> IntegrationAccounts { get; } = new List<IntegrationAccount>();
        public List<UserAuthentication> UserAuthentications { get; } = new List<UserAuthentication>();

        public List<EmailHostsView> GetEmailHosts() => EmailHosts.OrderBy(h => h.Host).ToList();

        public List<Agency> GetAgencies(bool activeOnly) => Agencies.Where(a => !activeOnly || a.Active).OrderBy(a => a.Name).ToList();

        public List<UsersView> GetCSRs(bool activeOnly) => CSRs.Where(u => !activeOnly || u.Active).OrderBy(u => u.DisplayName).ToList();

        public List<UsersView> GetProducers(bool activeOnly) => Producers.Where(u => !activeOnly || u.Active).OrderBy(u => u.DisplayName).ToList();

        /// <summary>Whether a user other than exceptUserUID has the login (logins ignore case).</summary>
        public bool UserLoginExists(string login, Guid exceptUserUID) =>
            Users.Any(u => u.UID != exceptUserUID && string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase));

        public List<FileFolder> GetFileFolders(string code) => FileFolders.Where(f => f.Code == code).OrderBy(f => f.Name).ToList();

        /// <summary>Inserts the account, or replaces the user's account of that integration when it exists.</summary>
        public void SaveIntegrationAccount(IntegrationAccount account, bool exists)
        {
            if (exists) IntegrationAccounts.RemoveAll(a => a.UserUID == account.UserUID && a.IntegrationCode == account.IntegrationCode);
            IntegrationAccounts.Add(account);
        }

        public void DeleteUserAuthentications(Guid userUID) => UserAuthentications.RemoveAll(a => a.UserUID == userUID);
    }
}
