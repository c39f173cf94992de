// Stand-ins for the host's Shared.CWEIManager / RALNEVIAManager (per-form environment and locale set-up)
// and Shared.CacheManager (cache version counters, host table CACHE_VERSION in db/host.sql).
namespace Shared
{
    public class CWEIManager
    {
        protected readonly Tools oTools;
        public CWEIManager(ref Tools roTools) { oTools = roTools; }

        /// <summary>No locale or user layout here: the form is left as it is.</summary>
        public int Initialise(string sModuleName, string sFormName, ref object roForm, ref string rsErr) => 1;
    }

    /// <summary>Same as CWEIManager (src/ uses this name once).</summary>
    public class RALNEVIAManager : CWEIManager
    {
        public RALNEVIAManager(ref Tools roTools) : base(ref roTools) { }
    }

    public class CacheManager
    {
        private readonly Tools oTools;
        public CacheManager(ref Tools roTools) { oTools = roTools; }

        /// <summary>Raises the cache version of sTable by one (a new row starts at 1), so clients reload it: 1 or -1.</summary>
        public int UpdateCacheVersion(string sTable, ref string rsErr)
        {
            string sName = HostData.Quote(oTools, (sTable ?? "").Trim().ToUpperInvariant());
            string[] sSql =
            {
                "UPDATE CACHE_VERSION SET VERSION = VERSION + 1 WHERE TABLE_NAME = " + sName,
                "INSERT INTO CACHE_VERSION (TABLE_NAME, VERSION) SELECT " + sName + ", 1 WHERE NOT EXISTS (SELECT 1 FROM CACHE_VERSION WHERE TABLE_NAME = " + sName + ")"
            };
            string[] sStatus = new string[sSql.Length];
            return oTools.ExecuteSQL(oTools.Native, sSql, ref sStatus, ref rsErr) == 1 ? 1 : -1;
        }
    }
}
