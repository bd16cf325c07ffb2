// Stand-in for the data service behind Proxies.ProxyManager.ThinDataServiceProxy: it holds its
// records in lists that the example and the tests fill, and each call queries or updates them.
using System.Collections.Generic;
using System.Linq;
using Entities;
using Entities.PolicyAlerts;

namespace Proxies
{
    public static class ProxyManager
    {
        public static DataService ThinDataServiceProxy { get; set; } = new DataService();
    }

    public partial class DataService
    {
        public List<UsersView> Users { get; } = new List<UsersView>();
        public List<ActivityNoteType> ActivityNoteTypes { get; } = new List<ActivityNoteType>();
        public List<AL3CoverageCodesView> AL3TransactionCodes { get; } = new List<AL3CoverageCodesView>();
        public List<ReportsView> Reports { get; } = new List<ReportsView>();

        public List<UsersView> GetUsers(bool activeOnly) => Users.Where(u => !activeOnly || u.Active).ToList();

        public List<ActivityNoteType> GetActivityNoteTypes() => ActivityNoteTypes.ToList();

        public List<AL3CoverageCodesView> GetAL3TransactionCodes() => AL3TransactionCodes.ToList();

        public List<ReportsView> GetReports(bool activeOnly) => Reports.Where(r => !activeOnly || r.Active).OrderBy(r => r.Name).ToList();
    }
}
