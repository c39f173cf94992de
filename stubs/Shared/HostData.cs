// Helper of the host-library stand-ins (not a host type): one-query reads through Tools.GetData, statements with their
// values as parameters (Run), and the login's group/rights checks (USERS_IN_GROUP with the host tables ADMIN_GROUPS and SECURITY_RIGHTS, db/host.sql).
using System;
using System.Collections.Generic;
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

        /// <summary>
        /// Runs PostgreSQL statements as written (no T-SQL translation) in one transaction, each with its values as the
        /// parameters @p0, @p1, ...: the rows of the last (an empty table when it returns none); null on failure with
        /// the reason in rsErr, and nothing written.
        /// </summary>
        internal static DataTable Run(Tools oTools, IEnumerable<KeyValuePair<string, object[]>> oStatements, ref string rsErr)
        {
            try { return oTools.RunWithValues(oStatements); }
            catch (Exception oEx) { rsErr = oEx.Message; return null; }
        }

        /// <summary>Run with one statement.</summary>
        internal static DataTable Run(Tools oTools, string sSql, ref string rsErr, params object[] aValues) =>
            Run(oTools, new[] { new KeyValuePair<string, object[]>(sSql, aValues) }, ref rsErr);

        private const string LoginGroups = "SELECT GROUP_CODE FROM USERS_IN_GROUP WHERE UPPER(LOGIN_NAME) = UPPER(@p0)";

        /// <summary>1 when one of the login's groups is an admin group, 0 when none is, -1 on error.</summary>
        internal static int IsAdmin(Tools oTools, string sLoginName, ref string rsErr)
        {
            DataTable oDt = Run(oTools, "SELECT COUNT(*) AS CNT FROM ADMIN_GROUPS WHERE GROUP_CODE IN (" + LoginGroups + ")", ref rsErr, sLoginName);
            if (oDt == null || oDt.Rows.Count == 0) return -1;
            return oTools.ConvertToInt(oDt.Rows[0][0].ToString()) > 0 ? 1 : 0;
        }

        /// <summary>
        /// 1 when one of the login's groups holds the right (object, activity, access) or full access
        /// (iFullAccess) on it, 0 when none does, -1 on error.
        /// </summary>
        internal static int HasRight(Tools oTools, string sLoginName, int iObject, int iActivity, int iAccess, int iFullAccess, ref string rsErr)
        {
            DataTable oDt = Run(oTools, "SELECT COUNT(*) AS CNT FROM SECURITY_RIGHTS WHERE OBJECT_ID = " + iObject +
                " AND ACTIVITY_ID = " + iActivity + " AND ACCESS_RIGHT IN (" + iAccess + ", " + iFullAccess +
                ") AND GROUP_CODE IN (" + LoginGroups + ")", ref rsErr, sLoginName);
            if (oDt == null || oDt.Rows.Count == 0) return -1;
            return oTools.ConvertToInt(oDt.Rows[0][0].ToString()) > 0 ? 1 : 0;
        }
    }
}
