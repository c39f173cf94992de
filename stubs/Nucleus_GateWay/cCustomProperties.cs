// Stand-in for the host's Nucleus_GateWay.cCustomProperties (the gateway's custom-property service).
// It reads and writes the same tables as src's client paths: the value table CUSTOM_OBJECT_CHAR_DETAILS
// (one CHAR_<id> column per characteristic, name from Tools.GetCustomObjectTableName), its _REV table,
// and the LOV picks in CUSTOM_OBJECT_CHAR_LOV_VALUES(_REV).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Shared;
using RC = Shared.NucleusEnumerators.ReturnCode_Nucleus;

namespace Nucleus_GateWay
{
    public class cCustomProperties
    {
        private readonly Shared.Tools oTools;
        public cCustomProperties(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>Input shape of SaveCustomProperties: INPUT_MAIN (one row per object) and INPUT_PROPERTIES (its values).</summary>
        public RC GetSchemaSaveCustomProperties(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            Table(roDs, "INPUT_MAIN", "PROCESS_ID", typeof(int), "OBJECT_TYPE", typeof(int), "OBJECT_ID", typeof(int), "OBJECT_REV_NO", typeof(int));
            Table(roDs, "INPUT_PROPERTIES", "PROCESS_ID", typeof(int), "CHAR_FIELD", typeof(string), "CHAR_VALUE", typeof(string), "LOV_ID", typeof(int));
            return RC.iSUCCESS;
        }

        /// <summary>Input shape of ReviseCustomProperties: INPUT_MAIN with the objects to revise.</summary>
        public RC GetSchemaReviseCustomProperties(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            Table(roDs, "INPUT_MAIN", "PROCESS_ID", typeof(int), "OBJECT_TYPE", typeof(int), "OBJECT_ID", typeof(int));
            return RC.iSUCCESS;
        }

        private static void Table(DataSet oDs, string sName, params object[] aColumns)
        {
            DataTable oDt = oDs.Tables.Add(sName);
            for (int i = 0; i < aColumns.Length; i += 2) oDt.Columns.Add((string)aColumns[i], (Type)aColumns[i + 1]);
        }

        /// <summary>
        /// Writes each INPUT_MAIN object's values (INPUT_PROPERTIES rows of its PROCESS_ID): one CHAR_FIELD column per
        /// characteristic (several rows of an LOV characteristic are joined with ',', cut to 98 characters + ".."),
        /// and the picked LOV_IDs into CUSTOM_OBJECT_CHAR_LOV_VALUES. All in one ExecuteSQL call.
        /// </summary>
        public RC SaveCustomProperties(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable oChars = HostData.Query(oTools, "SELECT CHAR_ID, FIELD_NAME, LOV_TYPE FROM CUSTOM_CHAR_MSTR", ref rsErr);
                if (oChars == null) return RC.RETURN_FAIL;
                var oSql = new List<KeyValuePair<string, object[]>>();
                foreach (DataRow oMain in roDs.Tables["INPUT_MAIN"].Rows)
                {
                    int iType = Int(oMain["OBJECT_TYPE"]), iId = Int(oMain["OBJECT_ID"]);
                    int iRev = oMain.Table.Columns.Contains("OBJECT_REV_NO") ? Int(oMain["OBJECT_REV_NO"]) : 0;
                    string sKey = " WHERE OBJECT_TYPE = " + iType + " AND OBJECT_ID = " + iId + " AND OBJECT_REV_NO = " + iRev;
                    var oFields = roDs.Tables["INPUT_PROPERTIES"].Rows.Cast<DataRow>()
                        .Where(r => Int(r["PROCESS_ID"]) == Int(oMain["PROCESS_ID"])).GroupBy(r => r["CHAR_FIELD"].ToString().Trim());
                    var oSets = new List<KeyValuePair<string, object>>();
                    foreach (var oField in oFields)
                    {
                        DataRow oChar = oChars.Rows.Cast<DataRow>().FirstOrDefault(c => string.Equals(c["FIELD_NAME"].ToString().Trim(), oField.Key, StringComparison.OrdinalIgnoreCase));
                        if (oChar == null || !Regex.IsMatch(oField.Key, "^[A-Za-z_][A-Za-z0-9_]*$"))
                            throw new Exception("Unknown custom property field '" + oField.Key + "'.");
                        bool bLov = Int(oChar["LOV_TYPE"]) == 1;
                        string sValue = string.Join(",", oField.Select(r => r["CHAR_VALUE"].ToString()).Where(v => v.Trim().Length > 0));
                        if (bLov && sValue.Length > 98) sValue = sValue.Substring(0, 98) + "..";
                        oSets.Add(new KeyValuePair<string, object>(oField.Key, sValue.Length == 0 ? null : sValue));
                        if (!bLov) continue;
                        oSql.Add(Statement("DELETE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES" + sKey + " AND CHAR_ID = " + Int(oChar["CHAR_ID"])));
                        foreach (DataRow oLov in oField.Where(r => r["LOV_ID"] != DBNull.Value))
                            oSql.Add(Statement("INSERT INTO CUSTOM_OBJECT_CHAR_LOV_VALUES (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_ID, LOV_ID) VALUES (" +
                                iType + ", " + iId + ", " + iRev + ", " + Int(oChar["CHAR_ID"]) + ", " + Int(oLov["LOV_ID"]) + ")"));
                    }
                    string sTable = oTools.GetCustomObjectTableName(iType, false);
                    DataTable oCount = HostData.Query(oTools, "SELECT COUNT(*) AS ROW_COUNT FROM " + sTable + sKey, ref rsErr);
                    if (oCount == null) return RC.RETURN_FAIL;
                    // the values go as the parameters @p0, @p1, ... in the order of oSets
                    object[] aValues = oSets.Select(s => s.Value).ToArray();
                    if (Int(oCount.Rows[0][0]) > 0)
                    {
                        if (oSets.Count > 0) oSql.Insert(0, Statement("UPDATE " + sTable + " SET " + string.Join(", ", oSets.Select((s, i) => s.Key + " = @p" + i)) + sKey, aValues));
                    }
                    else
                        oSql.Insert(0, Statement("INSERT INTO " + sTable + " (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO" + string.Concat(oSets.Select(s => ", " + s.Key)) +
                            ") VALUES (" + iType + ", " + iId + ", " + iRev + string.Concat(oSets.Select((s, i) => ", @p" + i)) + ")", aValues));
                }
                return Exec(oSql, ref rsErr);
            }
            catch (Exception oEx) { return Fail(oEx, "SaveCustomProperties", ref rsErr); }
        }

        /// <summary>Moves each INPUT_MAIN object's values and LOV picks to the _REV tables and raises its revision number.</summary>
        public RC ReviseCustomProperties(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                var oSql = new List<KeyValuePair<string, object[]>>();
                foreach (DataRow oMain in roDs.Tables["INPUT_MAIN"].Rows)
                {
                    int iType = Int(oMain["OBJECT_TYPE"]);
                    string sKey = " WHERE OBJECT_TYPE = " + iType + " AND OBJECT_ID = " + Int(oMain["OBJECT_ID"]);
                    string sCurrent = oTools.GetCustomObjectTableName(iType, false), sRevision = oTools.GetCustomObjectTableName(iType, true);
                    oSql.Add(Statement("INSERT INTO " + sRevision + " SELECT * FROM " + sCurrent + sKey));
                    oSql.Add(Statement("UPDATE " + sCurrent + " SET OBJECT_REV_NO = OBJECT_REV_NO + 1" + sKey));
                    oSql.Add(Statement("INSERT INTO CUSTOM_OBJECT_CHAR_LOV_VALUES_REV (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_ID, LOV_ID) SELECT OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_ID, LOV_ID FROM CUSTOM_OBJECT_CHAR_LOV_VALUES" + sKey));
                    oSql.Add(Statement("UPDATE CUSTOM_OBJECT_CHAR_LOV_VALUES SET OBJECT_REV_NO = OBJECT_REV_NO + 1" + sKey));
                }
                return Exec(oSql, ref rsErr);
            }
            catch (Exception oEx) { return Fail(oEx, "ReviseCustomProperties", ref rsErr); }
        }

        /// <summary>
        /// After an LOV of characteristic iCharId changed: rewrites the stored value (CHAR_&lt;id&gt; column) of every
        /// object that picked LOVs of it from the current LOV_DISPLAY texts of its picks.
        /// </summary>
        public RC ResolveCustomLovValues(int iCharId, ref string rsErr)
        {
            try
            {
                DataTable oChar = HostData.Query(oTools, "SELECT FIELD_NAME FROM CUSTOM_CHAR_MSTR WHERE CHAR_ID = " + iCharId, ref rsErr);
                if (oChar == null) return RC.RETURN_FAIL;
                if (oChar.Rows.Count == 0) return RC.iSUCCESS;
                string sField = oChar.Rows[0][0].ToString().Trim();
                if (!Regex.IsMatch(sField, "^[A-Za-z_][A-Za-z0-9_]*$")) throw new Exception("Invalid FIELD_NAME '" + sField + "'.");
                DataTable oPicks = HostData.Query(oTools, "SELECT V.OBJECT_TYPE, V.OBJECT_ID, V.OBJECT_REV_NO, L.LOV_DISPLAY FROM CUSTOM_OBJECT_CHAR_LOV_VALUES V " +
                    "INNER JOIN CUSTOM_LOV_MSTR L ON L.LOV_ID = V.LOV_ID WHERE V.CHAR_ID = " + iCharId + " ORDER BY V.OBJECT_TYPE, V.OBJECT_ID, V.OBJECT_REV_NO, V.LOV_ID", ref rsErr);
                if (oPicks == null) return RC.RETURN_FAIL;
                var oSql = new List<KeyValuePair<string, object[]>>();
                foreach (var oObject in oPicks.Rows.Cast<DataRow>().GroupBy(r => new { T = Int(r[0]), I = Int(r[1]), R = Int(r[2]) }))
                {
                    string sValue = string.Join(",", oObject.Select(r => r["LOV_DISPLAY"].ToString()));
                    if (sValue.Length > 98) sValue = sValue.Substring(0, 98) + "..";
                    oSql.Add(Statement("UPDATE " + oTools.GetCustomObjectTableName(oObject.Key.T, false) + " SET " + sField + " = @p0" +
                        " WHERE OBJECT_TYPE = " + oObject.Key.T + " AND OBJECT_ID = " + oObject.Key.I + " AND OBJECT_REV_NO = " + oObject.Key.R, sValue));
                }
                return Exec(oSql, ref rsErr);
            }
            catch (Exception oEx) { return Fail(oEx, "ResolveCustomLovValues", ref rsErr); }
        }

        /// <summary>
        /// The characteristics that GET_CUSTOM_CHAR_DETAILS gives the session's login, with its rights, for the classes
        /// linked to the object type (one row per CHAR_ID) with the object's stored values in CHAR_VALUE (for LOV picks
        /// the LOV_DISPLAY texts, their LOV_IDs in CHAR_VALUE_ID). iSUCCESS with an empty table when there are none. A
        /// document, task, part or project takes only the classes linked to its own genealogy node.
        /// </summary>
        public RC GetCustomProperties(int iObjectType, int iObjectId, int iObjectRev, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                string sKey = " OBJECT_TYPE = " + iObjectType + " AND OBJECT_ID = " + iObjectId + " AND OBJECT_REV_NO = " + iObjectRev;
                string sNode = iObjectType == 0 ? "DOC_INFO WHERE IDOC_ID" : iObjectType == 1 ? "WBS_DETAILS WHERE TASK_ID" :
                    iObjectType == 2 ? "PART_MASTER WHERE PART_ID" : iObjectType == 5 ? "ORDER_MASTER WHERE ORDER_ID" : null;
                DataTable oDefinitions = HostData.Run(oTools, "SELECT D.CHAR_ID, D.CLASS_ID, D.CHAR_NAME, D.FIELD_NAME, D.TABLE_ID, D.DATA_TYPE, D.FIELD_SIZE, " +
                    "D.DECIMAL_SIZE, D.LOV_TYPE, D.IS_MANDATORY, D.IS_OBSOLETE, D.CAN_ADD, D.CAN_MODIFY, D.CAN_VIEW, D.DEFAULT_VALUE, D.OBJ_TYPE_ID " +
                    "FROM (SELECT DISTINCT OBJ_TYPE_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK WHERE OBJ_TYPE = @p0" +
                    (sNode == null ? "" : " AND OBJ_TYPE_ID = (SELECT GENO_KEY FROM " + sNode + " = @p1)") +
                    ") CL CROSS JOIN LATERAL GET_CUSTOM_CHAR_DETAILS(CL.OBJ_TYPE_ID, @p0, @p2) D ORDER BY D.CHAR_ID, D.CLASS_ID",
                    ref rsErr, iObjectType, iObjectId, oTools.LoginName ?? "");
                if (oDefinitions == null) return RC.iERROR;
                string[] sSql =
                {
                    "*,SELECT * FROM " + oTools.GetCustomObjectTableName(iObjectType, false) + " WHERE" + sKey,
                    "*,SELECT V.CHAR_ID, V.LOV_ID, L.LOV_DISPLAY FROM CUSTOM_OBJECT_CHAR_LOV_VALUES V INNER JOIN CUSTOM_LOV_MSTR L ON L.LOV_ID = V.LOV_ID WHERE V." +
                    sKey.Trim().Replace(" AND ", " AND V.") + " ORDER BY V.LOV_ID"
                };
                DataSet oDs = null;
                if (oTools.GetData(oTools.Native, sSql, ref oDs, ref rsErr) != 1 || oDs == null || oDs.Tables.Count < 2) return RC.iERROR;
                DataTable oChars = oDefinitions.Clone();
                oChars.Columns.Add("CHAR_VALUE", typeof(string));
                oChars.Columns.Add("CHAR_VALUE_ID", typeof(string));
                DataRow oValues = oDs.Tables[0].Rows.Count > 0 ? oDs.Tables[0].Rows[0] : null;
                foreach (DataRow oRow in oDefinitions.Rows)
                {
                    if (oChars.Select("CHAR_ID = " + Int(oRow["CHAR_ID"])).Length > 0) continue;
                    DataRow oNew = oChars.Rows.Add(oRow.ItemArray.Concat(new object[] { DBNull.Value, DBNull.Value }).ToArray());
                    DataRow[] oPicks = oDs.Tables[1].Select("CHAR_ID = " + Int(oRow["CHAR_ID"]));
                    string sField = oRow["FIELD_NAME"].ToString().Trim();
                    if (Int(oRow["LOV_TYPE"]) == 1 && oPicks.Length > 0)
                    {
                        oNew["CHAR_VALUE"] = string.Join(",", oPicks.Select(r => r["LOV_DISPLAY"].ToString()));
                        oNew["CHAR_VALUE_ID"] = string.Join(",", oPicks.Select(r => r["LOV_ID"].ToString()));
                    }
                    else if (oValues != null && oValues.Table.Columns.Contains(sField) && oValues[sField] != DBNull.Value)
                        oNew["CHAR_VALUE"] = oValues[sField] is DateTime dt ? dt.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture) : oValues[sField].ToString();
                }
                oChars.AcceptChanges();
                roDs = new DataSet();
                roDs.Tables.Add(oChars);
                return RC.iSUCCESS;
            }
            catch (Exception oEx) { return Fail(oEx, "GetCustomProperties", ref rsErr); }
        }

        private static int Int(object oValue) => oValue == null || oValue == DBNull.Value ? 0 : Convert.ToInt32(oValue);

        private static KeyValuePair<string, object[]> Statement(string sSql, params object[] aValues) => new KeyValuePair<string, object[]>(sSql, aValues);

        /// <summary>The statements in one transaction (HostData.Run).</summary>
        private RC Exec(List<KeyValuePair<string, object[]>> oSql, ref string rsErr) =>
            oSql.Count == 0 || HostData.Run(oTools, oSql, ref rsErr) != null ? RC.iSUCCESS : RC.RETURN_FAIL;

        private RC Fail(Exception oEx, string sProcedure, ref string rsErr)
        {
            rsErr = oEx.Message;
            oTools.ErrorLog(oEx.ToString(), oEx.Message, sProcedure, "cCustomProperties", "Nucleus_GateWay");
            return RC.RETURN_FAIL;
        }
    }
}
