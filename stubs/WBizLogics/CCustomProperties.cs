// Stand-in for the host's WBizLogics.CCustomProperties: only the mail-mapping refresh src/ calls.
// The mail mapping belongs to the host's mail module, which is not here.
namespace WBizLogics
{
    public class CCustomProperties
    {
        private readonly Shared.Tools oTools;
        public CCustomProperties(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>Refreshes the host's mail field mapping for the object type; nothing to refresh here.</summary>
        public int UpdateMailMappingTable(int iObjectType) => 1;
    }
}
