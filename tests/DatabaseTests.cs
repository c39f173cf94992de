// Tests of Tools' data access on the real PostgreSQL database (stubs/db.sh): GetData/ExecuteSQL round
// trips, their error paths, the counter and GET_CUSTOM_CHAR_DETAILS' rights.
// The database fixture (TestSupport.cs) reloads the database once per test run; each test uses rows of its own.
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

/// <summary>
/// Every class marked with this collection shares one DatabaseFixture instance, and xUnit runs them
/// one at a time, so no two tests touch the database at once; each test still keeps to its own
/// keys, such as 101, 102 and 110.
/// </summary>
[Collection("Database")]
public class DatabaseTests
{
    readonly DatabaseFixture oDb;
    public DatabaseTests(DatabaseFixture oDb) { this.oDb = oDb; }

    [Fact]
    public void GetData_FillsOneTablePerEntryInOrder_AndReadsWhatExecuteSqlWrote()
    {
        // The arguments run as separate statements, with a null and a blank one between the INSERT
        // and the UPDATE; the test later expects INHERIT_ON_REVISE = 1, so the UPDATE ran after
        // the INSERT.
        oDb.Execute("INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME, INHERIT_ON_REVISE) VALUES (101, N'Round trip', 0)",
            null, "", "UPDATE CUSTOM_CLASS_MSTR SET INHERIT_ON_REVISE = 1 WHERE CLASS_ID = 101");
        Shared.Tools oTools = oDb.NewTools();
        DataSet oDs = new DataSet();
        string sErr = "";
        // Slot 1 is never assigned, so the array holds a null and an empty string beside three
        // queries whose "*," prefix comes with a space after it, a space before it, or a CRLF
        // after it.
        string[] sSql = new string[5];
        sSql[0] = "*, SELECT CLASS_NAME, inherit_on_revise FROM CUSTOM_CLASS_MSTR WHERE CLASS_ID = 101";
        sSql[2] = " *,SELECT COUNT(*) FROM USER_MSTR";
        sSql[3] = "";
        sSql[4] = "*,\r\n SELECT LOGIN_ID FROM USER_MSTR WHERE LOGIN_NAME = N'GUEST'";

        // GetData returns 1 on success, and the ApplicationName connection is expected to reach
        // the same database the fixture wrote to.
        Assert.Equal(1, oTools.GetData(oTools.ApplicationName, sSql, ref oDs, ref sErr));

        // null and blank slots give no table, so the three queries land in Tables[0..2]
        Assert.Equal(3, oDs.Tables.Count);
        // Tables are named by fill order (Table, Table1, Table2), not by the slot each query came
        // from.
        Assert.Equal(new[] { "Table", "Table1", "Table2" }, new[] { oDs.Tables[0].TableName, oDs.Tables[1].TableName, oDs.Tables[2].TableName });
        Assert.Equal("Round trip", oDs.Tables[0].Rows[0]["CLASS_NAME"]);
        // The query spells the column in lower case, yet the column comes back in upper case, so
        // callers can index rows by the upper-case name.
        Assert.Equal("INHERIT_ON_REVISE", oDs.Tables[0].Columns[1].ColumnName);
        Assert.Equal(1, oDs.Tables[0].Rows[0]["INHERIT_ON_REVISE"]);
        // The count is compared as text so the check holds whatever integer type COUNT(*) comes
        // back as; 2 is the user count in the reloaded data.
        Assert.Equal("2", oDs.Tables[1].Rows[0][0].ToString());
        Assert.Equal(2, oDs.Tables[2].Rows[0]["LOGIN_ID"]);
    }

    [Fact]
    public void ErrorPaths_GiveMinusOneWithTheText_AndExecuteSqlWritesNothing()
    {
        Shared.Tools oTools = oDb.NewTools();
        // oDs starts as null; only the -1 result and the error text are checked, not what becomes
        // of the data set.
        DataSet oDs = null;
        string sErr = "";
        Assert.Equal(-1, oTools.GetData(oTools.Native, new[] { "*,SELECT NO_SUCH_COLUMN FROM USER_MSTR" }, ref oDs, ref sErr));
        // PostgreSQL folds an unquoted identifier to lower case, so its error text names
        // no_such_column.
        Assert.Contains("no_such_column", sErr);

        sErr = "";
        string[] sStatus = null;
        // Both inserts go in one call, and the second repeats key 102; the test then finds no row
        // 102, so the failed call leaves even the first insert unwritten.
        Assert.Equal(-1, oTools.ExecuteSQL(oTools.Native, new[] {
            "INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES (102, N'Half written')",
            "INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES (102, N'Duplicate key')" }, ref sStatus, ref sErr));
        Assert.Contains("duplicate key", sErr);
        Assert.Equal(0, oDb.Query("SELECT CLASS_ID FROM CUSTOM_CLASS_MSTR WHERE CLASS_ID = 102").Rows.Count);

        sErr = "";
        // ApplicationPath is not a connection name, so GetData fails with the exact "Unknown
        // connection" text.
        Assert.Equal(-1, oTools.GetData(oTools.ApplicationPath, new[] { "*,SELECT 1" }, ref oDs, ref sErr));
        Assert.Equal("Unknown connection '" + oTools.ApplicationPath + "'", sErr);
    }

    [Fact]
    public void Helpers_CounterDateAndFieldValue()
    {
        Shared.Tools oTools = oDb.NewTools();
        int iFirst = 0, iSecond = 0;
        string sErr = "", sDate = "", sValue = "";
        // The trailing space in the counter name still reaches NEXT_CUSTOM_LOV_ID, because the
        // next call on the bare name must return exactly one more.
        Assert.Equal(1, oTools.GetNextID("NEXT_CUSTOM_LOV_ID ", "COUNTERS_MASTER", ref iFirst, ref sErr));
        Assert.Equal(1, oTools.GetNextID("NEXT_CUSTOM_LOV_ID", "COUNTERS_MASTER", ref iSecond, ref sErr));
        Assert.Equal(iFirst + 1, iSecond);

        Assert.Equal(1, oTools.GetDate(ref sDate, ref sErr));
        // Allows five minutes either way between the returned date and the test machine's clock;
        // on failure the message shows the returned text.
        Assert.True(Math.Abs((Convert.ToDateTime(sDate) - DateTime.Now).TotalMinutes) < 5, sDate);

        // The return value is unused, and the result arrives through sValue; login 1 is expected
        // to be admin in the reloaded data.
        oTools.GetFieldValue("SELECT LOGIN_NAME FROM USER_MSTR WHERE LOGIN_ID = 1", ref sValue, ref sErr);
        Assert.Equal("admin", sValue);
        // A single quote is doubled so the text can sit inside an SQL literal.
        Assert.Equal("O''Brien", oTools.CompileSQL("O'Brien"));
        // The filtered "50%_" followed by a wildcard % still matches '50%_off', so the % and _ it
        // contains count as plain characters.
        Assert.Equal(1, oDb.Query("SELECT 1 AS X WHERE N'50%_off' LIKE N'" + oTools.CompileValueFilter("50%_") + "%'").Rows.Count);
        // The filtered "50%" must not match '50 pct off', which an unescaped % wildcard would.
        Assert.Equal(0, oDb.Query("SELECT 1 AS X WHERE N'50 pct off' LIKE N'" + oTools.CompileValueFilter("50%") + "%'").Rows.Count);
    }

    [Fact]
    public void GetCustomCharDetails_ReturnsTheCharacteristicsTheLoginMayView()
    {
        // class 110 with characteristics 110 (no rights set), 111 (Users may not view), 112 (guest's own row)
        oDb.Execute(
            "INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, FIELD_SIZE, DECIMAL_SIZE, IS_MANDATORY, LOV_TYPE, FIELD_NAME, TABLE_ID, DEFAULT_VALUE) VALUES " +
            "(110, N'Open', 1, 20, 0, 1, 0, N'CHAR_110', 1, N'x'), (111, N'Hidden', 0, 8, 0, 0, 0, N'CHAR_111', 1, NULL), (112, N'Own', 0, 8, 0, 0, 0, N'CHAR_112', 1, NULL)",
            "INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES (110, N'Rights')",
            "INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID, IS_OBSOLETE, IS_MANDATORY) VALUES (110, 110, 0, NULL), (110, 111, 0, 0), (110, 112, 0, 0)",
            "INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE, OBJ_TYPE_ID, CLASS_ID) VALUES (110, 0, 4, 110)",
            "INSERT INTO CUSTOM_CHAR_SEC_USER_GRP (O_C_LINK_ID, CHAR_ID, USER_GROUP_ID, CAN_ADD, CAN_MODIFY, CAN_VIEW) VALUES (110, 111, 2, 0, 0, 0), (110, 112, 2, 0, 0, 0)",
            "INSERT INTO CUSTOM_CHAR_SEC_USER (O_C_LINK_ID, CHAR_ID, LOGIN_NAME, CAN_ADD, CAN_MODIFY, CAN_VIEW) VALUES (110, 112, N'guest', 0, 1, 1)");

        // 4 and 0 match the link row's OBJ_TYPE_ID and OBJ_TYPE. The login is given as 'Guest'
        // while the user rows say 'guest', so the lookup is expected to ignore case.
        DataTable oGuest = oDb.Query(" GET_CUSTOM_CHAR_DETAILS 4,0, N'Guest'", "guest");
        // Rows come ordered by CHAR_ID. 111 is missing because its only right row, a group row,
        // denies view. 112 appears because guest's own row grants view over the group's denial.
        Assert.Equal(new[] { 110, 112 }, new[] { (int)oGuest.Rows[0]["CHAR_ID"], (int)oGuest.Rows[1]["CHAR_ID"] });
        Assert.Equal(2, oGuest.Rows.Count);
        DataRow oOpen = oGuest.Rows[0];
        Assert.Equal("CHAR_110", oOpen["FIELD_NAME"]);
        Assert.Equal(1, oOpen["IS_MANDATORY"]);                       // from the characteristic, the class leaves it open
        Assert.Equal(4, oOpen["OBJ_TYPE_ID"]);
        // No object is named, so there is no value: CHAR_VALUE is null but typed as string, and no
        // OBJECT_ID column is returned.
        Assert.Equal(DBNull.Value, oOpen["CHAR_VALUE"]);
        Assert.Equal(typeof(string), oGuest.Columns["CHAR_VALUE"].DataType);
        Assert.False(oGuest.Columns.Contains("OBJECT_ID"));
        // Row 112's rights come from guest's user row (modify 1, add 0), not from the group row's
        // zeros.
        Assert.Equal(1, oGuest.Rows[1]["CAN_MODIFY"]);
        Assert.Equal(0, oGuest.Rows[1]["CAN_ADD"]);

        // admin's group has no right rows on 111/112, which are restricted: only the open one shows
        DataTable oAdmin = oDb.Query("GET_CUSTOM_CHAR_DETAILS 4,0, N'admin'");
        Assert.Equal(1, oAdmin.Rows.Count);
        Assert.Equal(110, oAdmin.Rows[0]["CHAR_ID"]);
    }
}
