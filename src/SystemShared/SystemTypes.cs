using System.Collections.Generic;
using Entities;
using Proxies;

namespace SystemShared
{
    public static class SystemTypes
    {
        /// <summary>The AL3 policy transaction codes, as the data service holds them.</summary>
        public static List<AL3CoverageCodesView> AL3TransactionCodes => ProxyManager.ThinDataServiceProxy.GetAL3TransactionCodes();
    }
}
