// Tests of the T-SQL bridge (stubs/Shared/TSqlBridge.cs + stubs/bridge.sql): each construct that
// src/ sends, as src/ writes it, runs on PostgreSQL through Tools and gives SQL Server's result.
using System;
using System.Data;
using System.Linq;
using Xunit;

[Collection("Database")]
public class BridgeTests
{
    readonly DatabaseFixture oDb;
    public BridgeTests(DatabaseFixture oDb) { this.oDb = oDb; }

    [Fact]
    public void Expressions_Literals_Names_AndUpperCaseColumns()
    {
        // N'..', [names], ISNULL, LEN (trailing blanks, numbers), CHARINDEX, LEFT/REPLACE on a number,
        // + on strings, WITH (NOLOCK), a number glued to a keyword, comparison without case, a comment first
        DataTable oDt = oDb.Query(" --Doc\r\n SELECT ISNULL(NULL, 5) AS A, LEN(N'ab  ') AS B, LEN(12.50) LEN_NUM, CHARINDEX('.', 12.50) AS C, " +
            "replace(LEFT(-12.50, CHARINDEX('.', -12.50) - 1), '-', '') AS D, N'a' + LEVEL_CODE + '!' AS [Mixed Name], ISNULL(PARENT_GENO_KEY, 0) P " +
            "FROM GENEALOGY WITH (NOLOCK) WHERE GENO_KEY=1AND LEVEL_CODE = N'DOCUMENTS' and LEVEL_CODE LIKE N'doc%'");
        Assert.Equal(1, oDt.Rows.Count);
        DataRow r = oDt.Rows[0];
        Assert.Equal(new object[] { 5, 2, 5, 3, "12", "aDocuments!", 0 },
            new[] { r["A"], r["B"], r["LEN_NUM"], r["C"], r["D"], r["Mixed Name"], r["P"] });
        Assert.Equal(new[] { "A", "B", "LEN_NUM", "C", "D", "Mixed Name", "P" }, oDt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
    }

    [Fact]
    public void QueryShapes_Top_Cte_Apply_ForXmlPath_NullAlias_EmptyStringAsInteger()
    {
        oDb.Execute("INSERT INTO CUSTOM_LOV_MSTR (LOV_ID, CLASS_ID, CHAR_ID, LOV_VALUE, LOV_DESCRIPTION) VALUES (201, 200, 200, N'Red', N'r'), (202, 200, 200, N'Blue', N'b')",
            "INSERT INTO CUSTOM_OBJECT_CHAR_LOV_VALUES (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_ID, LOV_ID) VALUES (0, 1, 0, 200, 201), (0, 1, 0, 200, 202), (0, 1, 0, 200, 202)");

        // TOP n in UNION branches (frmNewCustomChar.cs:1318)
        Assert.Equal(2, oDb.Query("SELECT top 1 1 COUNT FROM GENEALOGY WHERE OBJECT = 0\r\n UNION ALL\r\n SELECT top 1 1 COUNT FROM GENEALOGY WHERE OBJECT = 5").Rows.Count);
        // (the seeded nodes are below 100; other tests add their own)
        // recursive CTE without RECURSIVE, after a leading ';' (frmCustomObjectClassLink.cs:2184)
        DataTable oCte = oDb.Query(";WITH CTE AS(SELECT GENO_KEY, PARENT_GENO_KEY FROM GENEALOGY WHERE GENO_KEY = 1 UNION ALL " +
            "SELECT G.GENO_KEY, G.PARENT_GENO_KEY FROM GENEALOGY G INNER JOIN CTE ON G.PARENT_GENO_KEY = CTE.GENO_KEY) SELECT GENO_KEY FROM CTE G WHERE GENO_KEY < 100;");
        Assert.Equal(new[] { 1, 2, 3, 4 }, oCte.Rows.Cast<DataRow>().Select(x => (int)x["GENO_KEY"]).OrderBy(i => i));
        // CROSS APPLY and OUTER APPLY (frmClassCharacterlink.cs:668, frmSearchLOV.cs:587)
        DataTable oApply = oDb.Query("SELECT G.GENO_KEY, C.KIDS, D.DOC_NO FROM GENEALOGY G CROSS APPLY (SELECT COUNT(*) KIDS FROM GENEALOGY K WHERE K.PARENT_GENO_KEY = G.GENO_KEY AND K.GENO_KEY < 100) C " +
            "OUTER APPLY(SELECT DOC_NO FROM DOC_INFO I WHERE I.GENO_KEY = G.GENO_KEY AND I.IDOC_ID = 1)D WHERE G.OBJECT = 0 AND G.GENO_KEY < 100 ORDER BY G.GENO_KEY");
        Assert.Equal("1:1:,2:2:,3:0:DWG-0001,4:0:", string.Join(",", oApply.Rows.Cast<DataRow>().Select(x => x[0] + ":" + x[1] + ":" + x[2])));
        // STUFF((SELECT DISTINCT .. FOR XML PATH(''), root(..), type).value(..),1,1,'') (Custom.ValueDialog.cs:533)
        DataTable oStuff = oDb.Query("SELECT DISTINCT COBL1.CHAR_ID,STUFF ((SELECT DISTINCT(','+CLM.LOV_VALUE) FROM CUSTOM_LOV_MSTR CLM WITH (NOLOCK) INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES COBL " +
            "ON COBL.LOV_ID=CLM.LOV_ID WHERE COBL.OBJECT_ID=1 AND COBL.CHAR_ID=COBL1.CHAR_ID FOR XML PATH(''), root('sWrench'), type).value('/sWrench[1]','varchar(max)'),1,1,'')AS LOV_VALUE " +
            "FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COBL1 WHERE COBL1.CHAR_ID = 200");
        Assert.Equal("Blue,Red", oStuff.Rows[0]["LOV_VALUE"]);
        // COL = NULL select alias and '' for integers in a UNION (frmCustomCharSecurity.cs:428, frmCustomLovSecurity.cs:657)
        DataTable oUnion = oDb.Query("SELECT GROUP_CODE as KEY_VALUE, IDOC_ID = null, '' AS CAN_ADD, '' AS GROUP_DESC FROM USER_GROUP_MSTR WHERE GROUP_CODE = 1 " +
            "UNION ALL SELECT DISTINCT -2, NULL AS IDOC_ID, CAN_ADD, N'x' FROM CUSTOM_LOV_SEC_USER_GRP UNION ALL SELECT -3, IDOC_ID, 1, DOC_NO FROM DOC_INFO");
        Assert.Equal(0, oUnion.Rows[0]["CAN_ADD"]);
        Assert.Equal("", oUnion.Rows[0]["GROUP_DESC"]);
        Assert.Equal(DBNull.Value, oUnion.Rows[0]["IDOC_ID"]);
        // '' compared with an integer column means 0 (frmClassCharLov.cs:279)
        Assert.Equal(0, oDb.Query("SELECT LOV_ID FROM CUSTOM_PROJECT_LOV CPL WHERE CPL.ORDER_ID= N'' AND LOV_ID > 0").Rows.Count);
    }

    [Fact]
    public void Batches_TempTables_AndProcedureCalls()
    {
        // IF OBJECT_ID(..) DROP, ;WITH .. SELECT * INTO #t, then the SELECT whose rows land in the table (frmObjectGenelogy.cs:65)
        string sBatch = "IF OBJECT_ID('tempdb..#Risk_Category') IS NOT NULL DROP TABLE tempdb..#Risk_Category\r\n ;WITH CTE AS (SELECT RISK_CATEGORY_ID, " +
            "'Risk --> '+cast(RISK_CATEGORY_DESC as nvarchar(4000)) as Risk_String FROM RISK_CATEGORY_MASTER WHERE RISK_CATEGORY_PARENT_ID is null UNION ALL " +
            "SELECT OA.RISK_CATEGORY_ID, cte.Risk_String +' --> ' +cast(oa.RISK_CATEGORY_DESC as nvarchar(32)) FROM RISK_CATEGORY_MASTER OA INNER JOIN CTE ON CTE.RISK_CATEGORY_ID = OA.RISK_CATEGORY_PARENT_ID) " +
            "select * INTO #Risk_Category from cte order by RISK_CATEGORY_ID;\r\n SELECT Risk_String FROM #Risk_Category RCM ORDER BY RISK_CATEGORY_ID";
        for (int i = 0; i < 2; i++)   // twice: the temp table of the first run is dropped
            Assert.Equal("Risk --> Fire|Risk --> Fire --> Electrical|Risk --> Safety",
                string.Join("|", oDb.Query(sBatch).Rows.Cast<DataRow>().Select(x => x[0])));

        // bare call, EXEC with positional and with @named arguments (a bare word is a string)
        string[] sCalls = { " GET_CUSTOM_CHAR_DETAILS 3,0, N'admin'", "EXEC GET_CUSTOM_CHAR_DETAILS 3 ,0,N'admin'",
            "exec get_custom_char_details @p_obj_type_id = 3, @p_obj_type =0,@p_login_name = admin" };
        oDb.Execute("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, FIELD_NAME) VALUES (210, N'Proc', N'CHAR_210')",
            "INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES (210, 210)",
            "INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE, OBJ_TYPE_ID, CLASS_ID) VALUES (210, 0, 3, 210)");
        foreach (string sCall in sCalls)
            Assert.Equal("Proc", oDb.Query(sCall).Rows[0]["CHAR_NAME"]);
    }

    [Fact]
    public void ExecuteSql_IfExists_AlterColumn_AndDefaultConstraints()
    {
        // IF NOT EXISTS .. INSERT, then IF EXISTS .. UPDATE .. ELSE INSERT (frmCustomObjectClassLink.cs:2156, 2206)
        string sIfNot = "IF NOT EXISTS (SELECT 1 FROM CUSTOM_CLASS_WORKFLOW_LINK WHERE O_C_LINK_ID = 220)INSERT INTO CUSTOM_CLASS_WORKFLOW_LINK (O_C_LINK_ID,CLASS_ID,IS_MANDATORY)VALUES ( 220,1,0)";
        string sIfElse = "IF EXISTS (SELECT 1 FROM CUSTOM_CLASS_WORKFLOW_LINK WHERE O_C_LINK_ID =220) UPDATE CUSTOM_CLASS_WORKFLOW_LINK SET IS_MANDATORY = CASE WHEN IS_MANDATORY = 0 THEN 1 ELSE 2 END WHERE O_C_LINK_ID =220 " +
            "ELSE INSERT INTO CUSTOM_CLASS_WORKFLOW_LINK (O_C_LINK_ID,CLASS_ID,IS_MANDATORY)VALUES (220,1,9)";
        oDb.Execute(sIfNot, sIfNot, sIfElse);
        Assert.Equal("1", string.Join(",", oDb.Query("SELECT IS_MANDATORY FROM CUSTOM_CLASS_WORKFLOW_LINK WHERE O_C_LINK_ID = 220").Rows.Cast<DataRow>().Select(x => x[0])));

        // a value column, its type changed in one string of several ALTERs (frmNewCustomChar.cs:1021)
        oDb.Execute("ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS ADD CHAR_220 NVARCHAR(10)",
            "INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_220) VALUES (0, 220, 0, N'12.5')",
            "ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS ALTER COLUMN CHAR_220 DECIMAL(10,2); ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS ALTER COLUMN CHAR_220 DECIMAL(12,3)");
        Assert.Equal(12.5m, oDb.Query("SELECT CHAR_220 FROM CUSTOM_OBJECT_CHAR_DETAILS WHERE OBJECT_ID = 220 AND CHAR_220 LIKE '%.5%'").Rows[0][0]);

        // DF_ default constraint: look-up, add, look-up, drop with the column (frmCustomCharMaster.cs:471-550)
        string sLookUp = "SELECT * FROM SYSOBJECTS WHERE NAME =  N'DF_CUSTOM_OBJECT_CHAR_DETAILS_CHAR_221'";
        oDb.Execute("ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS ADD CHAR_221 NVARCHAR(20)");
        Assert.Equal(0, oDb.Query(sLookUp).Rows.Count);
        oDb.Execute("ALTER TABLE  CUSTOM_OBJECT_CHAR_DETAILS ADD CONSTRAINT DF_CUSTOM_OBJECT_CHAR_DETAILS_CHAR_221 DEFAULT  N'' for CHAR_221",
            "ALTER TABLE  CUSTOM_OBJECT_CHAR_DETAILS ADD CONSTRAINT DF_CUSTOM_OBJECT_CHAR_DETAILS_CHAR_220 DEFAULT  N'' for CHAR_220");
        Assert.Equal(1, oDb.Query(sLookUp).Rows.Count);
        oDb.Execute("ALTER TABLE  CUSTOM_OBJECT_CHAR_DETAILS DROP CONSTRAINT DF_CUSTOM_OBJECT_CHAR_DETAILS_CHAR_221",
            "ALTER TABLE  CUSTOM_OBJECT_CHAR_DETAILS DROP CONSTRAINT DF_CUSTOM_OBJECT_CHAR_DETAILS_CHAR_220",
            "ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS  DROP COLUMN CHAR_221", "ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS  DROP COLUMN CHAR_220");
        Assert.Equal(0, oDb.Query(sLookUp).Rows.Count);
    }
}
