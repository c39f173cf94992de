// Stand-in for the data access members of the host's Shared.Tools: runs the code's T-SQL on the
// PostgreSQL database of the connection string given to the constructor (see stubs/db.sh), each
// statement passing through TSqlBridge.Translate. Npgsql does the talking.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Npgsql;

namespace Shared
{
    public partial class Tools
    {
        /// <summary>Opens the database for a connection name: Native or ApplicationName; anything else is unknown.</summary>
        private NpgsqlConnection OpenDb(string sConnection)
        {
            if (sConnection != Native && sConnection != ApplicationName)
                throw new ArgumentException("Unknown connection '" + sConnection + "'");
            NpgsqlConnection oCon = new NpgsqlConnection(sConnectionString);
            oCon.Open();
            return oCon;
        }

        /// <summary>
        /// Runs each entry ("*," followed by T-SQL) and fills one table per entry, in order, named Table, Table1, ...
        /// Null or blank entries give no table. When an entry holds several statements, the last result set is kept.
        /// Result column names come back upper case (names written with capitals stay as written).
        /// </summary>
        /// <returns>1 on success, -1 with the error in rsErr.</returns>
        public int GetData(string sConnection, string[] sSql, ref DataSet roDs, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            roDs = oDs;
            try
            {
                using (NpgsqlConnection oCon = OpenDb(sConnection))
                {
                    foreach (string sEntry in sSql ?? new string[0])
                    {
                        if (string.IsNullOrWhiteSpace(sEntry)) continue;
                        string sText = sEntry.TrimStart();
                        if (sText.StartsWith("*,", StringComparison.Ordinal)) sText = sText.Substring(2);
                        DataTable oDt = null;
                        foreach (string sStatement in TSqlBridge.Translate(sText, true))
                        {
                            DataTable oResult = QueryTable(oCon, null, sStatement);
                            if (oResult != null) oDt = oResult;
                        }
                        oDt = oDt ?? new DataTable();
                        oDt.TableName = oDs.Tables.Count == 0 ? "Table" : "Table" + oDs.Tables.Count;
                        oDs.Tables.Add(oDt);
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Runs the statements in order in one transaction; null or blank entries are skipped.</summary>
        /// <returns>1 on success; -1 with the error in rsErr, and nothing written.</returns>
        public int ExecuteSQL(string sConnection, string[] sSql, ref string[] rsStatus, ref string rsErr)
        {
            sSql = sSql ?? new string[0];
            rsStatus = new string[sSql.Length];
            try
            {
                using (NpgsqlConnection oCon = OpenDb(sConnection))
                using (NpgsqlTransaction oTran = oCon.BeginTransaction())
                {
                    for (int i = 0; i < sSql.Length; i++)
                    {
                        if (string.IsNullOrWhiteSpace(sSql[i])) continue;
                        int iRows = 0;
                        foreach (string sStatement in TSqlBridge.Translate(sSql[i], false))
                            using (NpgsqlCommand oCmd = new NpgsqlCommand(sStatement, oCon, oTran))
                            {
                                TraceSql(sSql[i], sStatement);
                                iRows += Math.Max(oCmd.ExecuteNonQuery(), 0);
                            }
                        rsStatus[i] = iRows.ToString();
                    }
                    oTran.Commit();
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>First column of the first row of a query (T-SQL, no "*," prefix) as a string.</summary>
        public int GetFieldValue(string sSql, ref string rsValue, ref string rsErr)
        {
            DataSet oDs = null;
            if (GetData(Native, new[] { sSql }, ref oDs, ref rsErr) != 1) return -1;
            DataTable oDt = oDs.Tables.Count > 0 ? oDs.Tables[0] : null;
            rsValue = oDt != null && oDt.Rows.Count > 0 && oDt.Columns.Count > 0 ? oDt.Rows[0][0].ToString() : string.Empty;
            return 1;
        }

        /// <summary>Hands out the counter's current value from sTable.sField and moves the counter on by one.</summary>
        public int GetNextID(string sField, string sTable, ref int riNext, ref string rsErr)
        {
            try
            {
                sField = (sField ?? "").Trim();
                sTable = (sTable ?? "").Trim();
                if (!System.Text.RegularExpressions.Regex.IsMatch(sField + sTable, @"^\w+$")) throw new ArgumentException("Bad counter " + sTable + "." + sField);
                using (NpgsqlConnection oCon = OpenDb(Native))
                using (NpgsqlCommand oCmd = new NpgsqlCommand("UPDATE " + sTable + " SET " + sField + " = " + sField + " + 1 RETURNING " + sField + " - 1", oCon))
                {
                    object oNext = oCmd.ExecuteScalar();
                    if (oNext == null) throw new Exception("No counter row in " + sTable);
                    riNext = Convert.ToInt32(oNext);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>The database server's date and time as yyyy-MM-dd HH:mm:ss.</summary>
        public int GetDate(ref string rsDate, ref string rsErr)
        {
            try
            {
                using (NpgsqlConnection oCon = OpenDb(Native))
                using (NpgsqlCommand oCmd = new NpgsqlCommand("SELECT localtimestamp(0)", oCon))
                    rsDate = Convert.ToDateTime(oCmd.ExecuteScalar()).ToString("yyyy-MM-dd HH:mm:ss");
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Reads sys_config.CUSTOM_LOV_DISPLAY_STYLE (0 value, 1 description, 2 value(desc), 3 desc(value)).</summary>
        public int GetCustomLovDisplayStyle(ref string rsErr)
        {
            string sStyle = string.Empty;
            if (GetFieldValue("SELECT CUSTOM_LOV_DISPLAY_STYLE FROM sys_config", ref sStyle, ref rsErr) != 1) return -1;
            int iStyle;
            iCustomLOVDisplayStyle = int.TryParse(sStyle, out iStyle) ? iStyle : 0;
            return 1;
        }

        /// <summary>The custom value table: the same pair of tables serves every object type.</summary>
        public string GetCustomObjectTableName(int iObjectType, bool bRevision)
        {
            return bRevision ? "CUSTOM_OBJECT_CHAR_DETAILS_REV" : "CUSTOM_OBJECT_CHAR_DETAILS";
        }

        public string GetCustomObjectTableName(int iObjectType)
        {
            return GetCustomObjectTableName(iObjectType, false);
        }

        /// <summary>Doubles single quotes so a value can go inside '...'.</summary>
        public string CompileSQL(string sValue)
        {
            return (sValue ?? string.Empty).Replace("'", "''");
        }

        /// <summary>Escapes LIKE wildcards so a value matches as typed (PostgreSQL's default escape is \).</summary>
        public string CompileValueFilter(string sValue)
        {
            return (sValue ?? string.Empty).Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }

        /// <summary>
        /// Stand-ins' helper (no host member): runs PostgreSQL statements as written, in one transaction, each with its
        /// values as the parameters @p0, @p1, ... (text goes untyped, so PostgreSQL types it as it would a literal).
        /// </summary>
        /// <returns>The rows of the last statement; an empty table when it returns none.</returns>
        internal DataTable RunWithValues(IEnumerable<KeyValuePair<string, object[]>> oStatements)
        {
            using (NpgsqlConnection oCon = OpenDb(Native))
            using (NpgsqlTransaction oTran = oCon.BeginTransaction())
            {
                DataTable oDt = null;
                foreach (KeyValuePair<string, object[]> oStatement in oStatements)
                    oDt = QueryTable(oCon, oTran, oStatement.Key, oStatement.Value);
                oTran.Commit();
                return oDt ?? new DataTable();
            }
        }

        // Runs one statement (values as @p0, @p1, ...); returns its rows as a table, or null when it returns no result set.
        private static DataTable QueryTable(NpgsqlConnection oCon, NpgsqlTransaction oTran, string sStatement, object[] aValues = null)
        {
            TraceSql(null, sStatement);
            using (NpgsqlCommand oCmd = Command(sStatement, oCon, oTran, aValues))
            using (NpgsqlDataReader oReader = oCmd.ExecuteReader())
            {
                DataTable oDt = null;
                do
                {
                    if (oReader.FieldCount == 0) continue;
                    oDt = new DataTable();
                    for (int i = 0; i < oReader.FieldCount; i++)
                    {
                        string sName = oReader.GetName(i) == "?column?" ? "Column" + (i + 1) : oReader.GetName(i);
                        string sCol = sName.ToLowerInvariant() == sName ? sName.ToUpperInvariant() : sName;
                        for (int n = 1; oDt.Columns.Contains(sCol); n++) sCol = sName.ToUpperInvariant() + n;
                        oDt.Columns.Add(sCol, oReader.GetFieldType(i));
                    }
                    object[] oValues = new object[oReader.FieldCount];
                    oDt.BeginLoadData();
                    while (oReader.Read())
                    {
                        oReader.GetValues(oValues);
                        oDt.LoadDataRow(oValues, true);
                    }
                    oDt.EndLoadData();
                } while (oReader.NextResult());
                return oDt;
            }
        }

        private static NpgsqlCommand Command(string sStatement, NpgsqlConnection oCon, NpgsqlTransaction oTran, object[] aValues)
        {
            NpgsqlCommand oCmd = new NpgsqlCommand(sStatement, oCon, oTran);
            for (int i = 0; i < (aValues ?? new object[0]).Length; i++)
                oCmd.Parameters.Add(aValues[i] is string ? new NpgsqlParameter("p" + i, NpgsqlTypes.NpgsqlDbType.Unknown) { Value = aValues[i] }
                    : new NpgsqlParameter("p" + i, aValues[i] ?? DBNull.Value));
            return oCmd;
        }

        // With CUSTOMPROPS_SQLTRACE set to a file, every translated statement is appended to it.
        private static void TraceSql(string sOriginal, string sStatement)
        {
            string sFile = Environment.GetEnvironmentVariable("CUSTOMPROPS_SQLTRACE");
            if (string.IsNullOrEmpty(sFile)) return;
            try { File.AppendAllText(sFile, (sOriginal != null ? "-- T-SQL: " + sOriginal + Environment.NewLine : "") + sStatement + ";" + Environment.NewLine); }
            catch { }
        }
    }
}
