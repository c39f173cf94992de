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
            return HostData.Run(oTools, "INSERT INTO CACHE_VERSION (TABLE_NAME, VERSION) VALUES (@p0, 1) ON CONFLICT (TABLE_NAME) DO UPDATE SET VERSION = CACHE_VERSION.VERSION + 1",
                ref rsErr, (sTable ?? "").Trim().ToUpperInvariant()) != null ? 1 : -1;
        }
    }
}
