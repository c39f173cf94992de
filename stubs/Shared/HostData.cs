// Helper of the host-library stand-ins (not a host type): one-query reads through Tools.GetData and the
// login's group/rights checks (USERS_IN_GROUP with the host tables ADMIN_GROUPS and SECURITY_RIGHTS, db/host.sql).
using System.Data;

namespace Shared
{
    internal static class HostData
    {
        /// <summary>Runs one SELECT (plain SQL, no "*," prefix); null on failure with the reason in rsErr.</summary>
        internal static DataTable Query(Tools oTools, string sSql, ref string rsErr)
        {
            DataSet oDs = null;
            string[] sSqls = { "*," + sSql };
            if (oTools.GetData(oTools.Native, sSqls, ref oDs, ref rsErr) != 1 || oDs == null || oDs.Tables.Count == 0)
            {
                if (string.IsNullOrEmpty(rsErr)) rsErr = "Query failed: " + sSql;
                return null;
            }
            return oDs.Tables[0];
        }

        /// <summary>A quoted SQL string literal.</summary>
        internal static string Quote(Tools oTools, string sValue) => "'" + oTools.CompileSQL(sValue ?? "") + "'";

        private static string LoginGroups(Tools oTools, string sLoginName) =>
            "SELECT GROUP_CODE FROM USERS_IN_GROUP WHERE UPPER(LOGIN_NAME) = UPPER(" + Quote(oTools, sLoginName) + ")";

        /// <summary>1 when one of the login's groups is an admin group, 0 when none is, -1 on error.</summary>
        internal static int IsAdmin(Tools oTools, string sLoginName, ref string rsErr)
        {
            DataTable oDt = Query(oTools, "SELECT COUNT(*) AS CNT FROM ADMIN_GROUPS WHERE GROUP_CODE IN (" + LoginGroups(oTools, sLoginName) + ")", ref rsErr);
            if (oDt == null || oDt.Rows.Count == 0) return -1;
            return oTools.ConvertToInt(oDt.Rows[0][0].ToString()) > 0 ? 1 : 0;
        }

        /// <summary>
        /// 1 when one of the login's groups holds the right (object, activity, access) or full access
        /// (iFullAccess) on it, 0 when none does, -1 on error.
        /// </summary>
        internal static int HasRight(Tools oTools, string sLoginName, int iObject, int iActivity, int iAccess, int iFullAccess, ref string rsErr)
        {
            DataTable oDt = Query(oTools, "SELECT COUNT(*) AS CNT FROM SECURITY_RIGHTS WHERE OBJECT_ID = " + iObject +
                " AND ACTIVITY_ID = " + iActivity + " AND ACCESS_RIGHT IN (" + iAccess + ", " + iFullAccess +
                ") AND GROUP_CODE IN (" + LoginGroups(oTools, sLoginName) + ")", ref rsErr);
            if (oDt == null || oDt.Rows.Count == 0) return -1;
            return oTools.ConvertToInt(oDt.Rows[0][0].ToString()) > 0 ? 1 : 0;
        }
    }
}
