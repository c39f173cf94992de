// Stand-in for the host's WSecurity library: rights checks (CSecurity.SM_CheckSecurity, Tools.GetAdminAccess)
// answered from the database: a login in an admin group (ADMIN_GROUPS) passes; otherwise one of its groups
// (USERS_IN_GROUP) needs a SECURITY_RIGHTS row for the object, activity and access (or full access).
using Shared;

namespace WSecurity
{
    public class CSecurity
    {
        /// <summary>Access kinds (SECURITY_RIGHTS.ACCESS_RIGHT); src's synonyms share a number.</summary>
        public enum SecurityAccess { Read = 1, Add = 2, Modify = 3, Change = 3, Delete = 4, Remove = 4, ReadWrite = 5, READ_WRITE = 5, FullAccess = 6 }

        private readonly Shared.Tools oTools;
        public CSecurity(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>True when sLoginName may do eAccess on activity iActivityId of eObject; false with the reason otherwise.</summary>
        public bool SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects eObject, int iActivityId, string sLoginName, SecurityAccess eAccess, ref string rsErr)
        {
            string sErr = "";
            int iRet = HostData.IsAdmin(oTools, sLoginName, ref sErr);
            if (iRet == 0) iRet = HostData.HasRight(oTools, sLoginName, (int)eObject, iActivityId, (int)eAccess, (int)SecurityAccess.FullAccess, ref sErr);
            if (iRet == 1) return true;
            rsErr = iRet < 0 ? sErr : "User '" + sLoginName + "' has no " + eAccess + " right on " + eObject + " (activity " + iActivityId + ").";
            return false;
        }
    }

    public class Tools
    {
        private readonly Shared.Tools oTools;
        public Tools(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>1 when the login is in an admin group, 0 when not, -1 on error (rsErr).</summary>
        public int GetAdminAccess(string sLoginName, ref string rsErr) => HostData.IsAdmin(oTools, sLoginName, ref rsErr);
    }
}
