// Tests of the jobs on an object's custom property values through the public calls of Custom that the host
// makes: the dialog (ShowCustomCharValues -> frmCUstomCharValues, with frmSearchLOV as LOV picker), save and revise
// (SaveCustomChar, ReviseCustomChar), loads without a dialog, LOV look-ups, checks and rules; then the rules they rest
// on: mandatory refusal, revision inheritance, LOV text collected for several values, the search string finding the
// right object. Each test makes its own document node, documents, class, characteristics and LOVs.
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CustomProperties;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using Xunit;

/// <summary>
/// Same xUnit collection as LegacyTests: the classes share one DatabaseFixture, and no test here
/// runs in parallel with theirs.
/// </summary>
[Collection("Database")]
public class ObjectValuesTests
{
    /// <summary>
    /// Each test's rows stay in the database, so every test seeds a separate id range.
    /// </summary>
    readonly DatabaseFixture oDb;
    public ObjectValuesTests(DatabaseFixture oDb) { this.oDb = oDb; }

    /// <summary>Documents: value-table OBJECT_TYPE and class-link OBJ_TYPE 0.</summary>
    const int Doc = (int)Shared.Enumerators.Objects.Documents;

    /// <summary>Node k = 90000 + 100 n under ENG with documents k+10, k+11, k+12 (ids other than the node's); class k linked
    /// to the node with k+1 'Colour' text(20) mandatory and k+3 'Material' LOV (LOVs k+1 Steel, k+2 Copper, k+3 Brass), both
    /// inherited on revise, and k+2 'Weight' number(8), k+4 'Checked' date, k+5 'Owner' query LOV (the logins); their CHAR_
    /// columns on both value tables. Returns k.</summary>
    int Seed(int n)
    {
        // Steps of 100 keep each test's ids apart: Seed(1) gives 90100 and Seed(10) gives 91000.
        // The offsets a test uses, up to k+99 (used as an id no seed creates), stay inside its own
        // range.
        int k = 90000 + 100 * n;
        // Each characteristic keeps its value in a column of its own, CHAR_ followed by its id,
        // added to both CUSTOM_OBJECT_CHAR_DETAILS and its _REV twin. CUSTOM_OBJECT_TYPE_CHAR_LINK
        // maps object type 0 to those FIELD_NAMEs. Material's column is 1024 wide because it holds
        // the picked texts joined by commas. The class link ties class k to node k under OBJ_TYPE
        // 0.
        oDb.Execute(
            $"INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, LVL_CODE_DISP_STRING, GENEALOGY_STRING) VALUES ({k}, 2, 0, 1, N'N{k}', N'Node {k}', N'N{k} - Node {k}', N'Documents\\ENG\\N{k}')",
            $"INSERT INTO DOC_INFO (IDOC_ID, GENO_KEY, DOC_NO) VALUES ({k + 10}, {k}, N'DOC-{k + 10}'), ({k + 11}, {k}, N'DOC-{k + 11}'), ({k + 12}, {k}, N'DOC-{k + 12}')",
            $"INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, FIELD_SIZE, DECIMAL_SIZE, IS_MANDATORY, LOV_TYPE, QUERY, FIELD_NAME) VALUES " +
            $"({k + 1}, N'Colour {k}', 1, 20, 0, 1, 0, NULL, N'CHAR_{k + 1}'), ({k + 2}, N'Weight {k}', 0, 8, 0, 0, 0, NULL, N'CHAR_{k + 2}'), " +
            $"({k + 3}, N'Material {k}', 1, 20, 0, 0, 1, NULL, N'CHAR_{k + 3}'), ({k + 4}, N'Checked {k}', 3, 20, 0, 0, 0, NULL, N'CHAR_{k + 4}'), " +
            $"({k + 5}, N'Owner {k}', 1, 20, 0, 0, 2, N'SELECT LOGIN_NAME FROM USER_MSTR ORDER BY LOGIN_NAME', N'CHAR_{k + 5}')",
            $"INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, OBJECT_TYPE, FIELD_NAME) SELECT CHAR_ID, 0, FIELD_NAME FROM CUSTOM_CHAR_MSTR WHERE CHAR_ID BETWEEN {k + 1} AND {k + 5}",
            $"ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS ADD CHAR_{k + 1} NVARCHAR(20), ADD CHAR_{k + 2} INT, ADD CHAR_{k + 3} NVARCHAR(1024), ADD CHAR_{k + 4} DATETIME, ADD CHAR_{k + 5} NVARCHAR(20)",
            $"ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS_REV ADD CHAR_{k + 1} NVARCHAR(20), ADD CHAR_{k + 2} INT, ADD CHAR_{k + 3} NVARCHAR(1024), ADD CHAR_{k + 4} DATETIME, ADD CHAR_{k + 5} NVARCHAR(20)",
            $"INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES ({k}, N'Drawing data {k}')",
            $"INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID, IS_MANDATORY, INHERIT_ON_REVISE) VALUES ({k}, {k + 1}, 1, 1), ({k}, {k + 2}, 0, 0), ({k}, {k + 3}, 0, 1), ({k}, {k + 4}, 0, 0), ({k}, {k + 5}, 0, 0)",
            $"INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE, OBJ_TYPE_ID, CLASS_ID, FIELD_OBJECT_TYPE) VALUES ({k}, 0, {k}, {k}, 0)",
            $"INSERT INTO CUSTOM_LOV_MSTR (LOV_ID, CLASS_ID, CHAR_ID, LOV_VALUE, LOV_DESCRIPTION, LOV_DISPLAY) VALUES " +
            $"({k + 1}, {k}, {k + 3}, N'Steel', N'Steel S235', N'Steel'), ({k + 2}, {k}, {k + 3}, N'Copper', N'Copper Cu', N'Copper'), ({k + 3}, {k}, {k + 3}, N'Brass', N'Brass Ms', N'Brass')");
        return k;
    }

    /// <summary>A document's stored values at its revision: colour, weight, material, checked (date), owner.</summary>
    void Store(int k, int iDoc, int iRev, string sColour, int? iWeight, string sMaterial, params int[] aLovIds)
    {
        // Writes one row per document and revision. Every row stored here gets the same date and
        // the owner admin, and a null weight is written as SQL NULL.
        oDb.Execute($"INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_{k + 1}, CHAR_{k + 2}, CHAR_{k + 3}, CHAR_{k + 4}, CHAR_{k + 5}) " +
            $"VALUES (0, {iDoc}, {iRev}, N'{sColour}', {(iWeight == null ? "NULL" : iWeight.ToString())}, N'{sMaterial}', N'2024/03/05 10:30', N'admin')");
        // Material's text goes into its column above, while each id here adds a pick row, so
        // callers keep the two in step, for example "Steel,Copper" with k+1 and k+2.
        foreach (int iLov in aLovIds)
            oDb.Execute($"INSERT INTO CUSTOM_OBJECT_CHAR_LOV_VALUES (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_ID, LOV_ID) VALUES (0, {iDoc}, {iRev}, {k + 3}, {iLov})");
    }

    /// <summary>"rev:colour:weight:material:checked:owner" per row of a document in a value table.</summary>
    string Values(int k, int iDoc, string sTable = "CUSTOM_OBJECT_CHAR_DETAILS") => string.Join(" ", oDb.Query(
        $"SELECT OBJECT_REV_NO, CHAR_{k + 1}, CHAR_{k + 2}, CHAR_{k + 3}, TO_CHAR(CHAR_{k + 4}, 'YYYY-MM-DD'), CHAR_{k + 5} FROM {sTable} WHERE OBJECT_TYPE = 0 AND OBJECT_ID = {iDoc} ORDER BY OBJECT_REV_NO")
        .Rows.Cast<DataRow>().Select(r => string.Join(":", r.ItemArray)));

    /// <summary>"rev:lov" per LOV pick of a document.</summary>
    string Picks(int iDoc, string sTable = "CUSTOM_OBJECT_CHAR_LOV_VALUES") => string.Join(",", oDb.Query(
        $"SELECT OBJECT_REV_NO, LOV_ID FROM {sTable} WHERE OBJECT_TYPE = 0 AND OBJECT_ID = {iDoc} ORDER BY OBJECT_REV_NO, LOV_ID").Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));

    /// <summary>
    /// Returns the first row of table 0 with that CHAR_ID; a characteristic that is not there
    /// throws, failing the test at the lookup.
    /// </summary>
    static DataRow Row(DataSet oDs, int iCharId) => oDs.Tables[0].Select("CHAR_ID=" + iCharId)[0];

    static DataTable Table(string sName, string sColumns, params object[][] aRows)
    {
        DataTable oDt = new DataTable(sName);
        // Column types come from the names: names ending in _ID or starting with OBJECT, plus
        // LOGIC, SELECTED, DATA_TYPE and POSITION, are int, and all others are string. So
        // "OBJECT,OBJECT_ID,OBJECT_REV_NO,CHAR_ID,LOV_ID" is all int, while
        // "FIELD_NAME,IS_MANDATORY" is all string, which is why the workflow table passes
        // IS_MANDATORY as the string "1".
        foreach (string sCol in sColumns.Split(',')) oDt.Columns.Add(sCol, sCol.EndsWith("_ID") || sCol == "LOGIC" || sCol == "SELECTED" || sCol.StartsWith("OBJECT") || sCol == "DATA_TYPE" || sCol == "POSITION" ? typeof(int) : typeof(string));
        // Each object array must hold one value per column, in column order.
        foreach (object[] aRow in aRows) oDt.Rows.Add(aRow);
        return oDt;
    }

    [Fact]
    public void DialogShowsTheValuesAndReturnsTheEditedSetWithLovPicks()
    {
        // k is 90100 and the document is 90110.
        int k = Seed(1), d = k + 10;
        // Colour Red and Weight 5 are stored at revision 0; Material is empty and has no picks.
        Store(k, d, 0, "Red", 5, "");
        Shared.Tools oTools = oDb.NewTools();
        Custom oCustom = new Custom(ref oTools);
        DataSet oDs = null;
        string sErr = "", sShown = null;
        int iRet;
        using (Ui ui = new Ui())
        {
            // Registered before ShowCustomCharValues, the call that opens the dialog.
            ui.OnDialog<frmCUstomCharValues>(f =>
            {
                TreeList oTree = Ui.Field<TreeList>(f, "xtlValues");
                // Reads Colour, Weight, Material and Owner as shown, skipping the date; the empty
                // Material shows as an empty field.
                sShown = string.Join(",", new[] { 1, 2, 3, 5 }.Select(i => oTree.FindNodeByFieldValue("CHAR_ID", k + i).GetValue("CHAR_VALUE")));
                // Weight is changed in the dialog's data set (Datasourse) rather than through the
                // tree.
                Row(f.Datasourse, k + 2)["CHAR_VALUE"] = "12";
                // Material must be the focused node when the LOV button is pressed, so that the
                // picker opens for it.
                oTree.FocusedNode = oTree.FindNodeByFieldValue("CHAR_ID", k + 3);
                Application.DoEvents();
                ui.OnDialog<frmSearchLOV>(s =>
                {
                    // In the picker's own data set every LOV except Brass (k+3) is marked
                    // selected, so Steel and Copper are picked.
                    foreach (DataRow r in Ui.Field<DataSet>(s, "oDs").Tables[0].Rows) r["SELECTED"] = (int)r["LOV_ID"] == k + 3 ? 0 : 1;
                    Ui.Click(s, "tslSelect_Click");
                });
                // Calls the button handler with arguments built around a new EditorButton.
                Ui.Click(f, "riLov_ButtonClick", new ButtonPressedEventArgs(new EditorButton()));
                Ui.Click(f, "btnOk_Click");
            });
            // The flag of 1 after the set lets values be edited; the second block passes 0 there
            // and finds the column read-only. The next flag, 0 here, is the mandatory check, which
            // is 1 in the refusal test.
            iRet = oCustom.ShowCustomCharValues(k, d, Doc, ref oDs, 1, 0, false, ref sErr);
            Assert.Empty(ui.Messages);
        }
        Assert.True(iRet == 1, sErr);
        Assert.Equal("Red,5,,admin", sShown);
        // OK sets iUpdated to 1.
        Assert.Equal(1, oCustom.iUpdated);
        // The picks come back as one text with Copper before Steel, even though Steel has the
        // lower id.
        Assert.Equal("Red|12|Copper,Steel", string.Join("|", new[] { 1, 2, 3 }.Select(i => Row(oDs, k + i)["CHAR_VALUE"])));
        // CHAR_LOV holds one row per pick, sorted here by LOV_ID: Steel k+1 and Copper k+2, both
        // under Material k+3.
        Assert.Equal($"{k + 3}:{k + 1},{k + 3}:{k + 2}", string.Join(",", oDs.Tables["CHAR_LOV"].Select("", "LOV_ID").Select(r => r["CHAR_ID"] + ":" + r["LOV_ID"])));
        Assert.Equal("0:Red:5::2024-03-05:admin", Values(k, d));                  // the dialog itself writes nothing

        // Not updatable: the value column stays read-only; Cancel hands the set back unchanged. A characteristic
        // with TABLE_ID 2 (MAX_TABLE_ID 2) still loads the values.
        using (Ui ui = new Ui())
        {
            // Starts true so that the assert fails if the handler never ran.
            bool bEditable = true;
            ui.OnDialog<frmCUstomCharValues>(f =>
            {
                bEditable = Ui.Field<DevExpress.XtraTreeList.Columns.TreeListColumn>(f, "tlcValue").OptionsColumn.AllowEdit;
                // Colour is edited and then the dialog is cancelled; the set handed back must
                // still hold Red.
                Row(f.Datasourse, k + 1)["CHAR_VALUE"] = "Blue";
                Ui.Click(f, "btnCancel_Click");
            });
            // Set to null so the call builds a new set instead of reusing the last one.
            oDs = null;
            // Owner gets TABLE_ID 2, and finally puts 1 back even when the assert throws.
            oDb.Execute($"UPDATE CUSTOM_CHAR_MSTR SET TABLE_ID = 2 WHERE CHAR_ID = {k + 5}");
            try { Assert.True(oCustom.ShowCustomCharValues(k, d, Doc, ref oDs, 0, 0, false, ref sErr) == 1, sErr); }
            finally { oDb.Execute($"UPDATE CUSTOM_CHAR_MSTR SET TABLE_ID = 1 WHERE CHAR_ID = {k + 5}"); }
            Assert.False(bEditable);
        }
        // Cancel sets iUpdated back to 0.
        Assert.Equal(0, oCustom.iUpdated);
        Assert.Equal("Red", Row(oDs, k + 1)["CHAR_VALUE"]);
    }

    [Fact]
    public void SaveWritesValuesAndPicksOnBothPaths_ReviseMovesThemToTheRevisionTables()
    {
        // Here k is 90200.
        int k = Seed(2), d = k + 10;
        Shared.Tools oTools = oDb.NewTools();
        Custom oCustom = new Custom(ref oTools);
        DataSet oDs = null;
        string sErr = "";
        // Loads the definitions only: one row per characteristic of class k, with no values.
        Assert.Equal(1, oCustom.GetCustomChar(k, Doc, ref oDs, ref sErr));
        Row(oDs, k + 1)["CHAR_VALUE"] = "Red";
        Row(oDs, k + 2)["CHAR_VALUE"] = "12";
        Row(oDs, k + 3)["CHAR_VALUE"] = "Steel,Copper";
        Row(oDs, k + 4)["CHAR_VALUE"] = "2024-03-05";
        // The picks behind Material's text, as the dialog would hand them back.
        oDs.Tables.Add(Table("CHAR_LOV", "CHAR_ID,LOV_ID", new object[] { k + 3, k + 1 }, new object[] { k + 3, k + 2 }));
        Assert.True(oCustom.SaveCustomChar(d, Doc, 0, ref oDs, ref sErr) == 1, sErr);             // client path: INSERT
        // Owner was never set, so its field is empty.
        Assert.Equal("0:Red:12:Steel,Copper:2024-03-05:", Values(k, d));
        Assert.Equal($"0:{k + 1},0:{k + 2}", Picks(d));

        DataRow oDate = Row(oDs, k + 4);                                                            // client path: UPDATE
        DataRow oDateFirst = oDs.Tables[0].NewRow();                                                // a cleared date as the first row
        oDateFirst.ItemArray = oDate.ItemArray;
        // A DataRow can belong to a table only once, so the copy made from its ItemArray takes the
        // original's place at position 0.
        oDs.Tables[0].Rows.Remove(oDate);
        oDs.Tables[0].Rows.InsertAt(oDateFirst, 0);
        oDateFirst["CHAR_VALUE"] = "";
        // The cleared date, now in the first row, clears the stored date; the other values stay.
        Assert.True(oCustom.SaveCustomChar(d, Doc, 0, ref oDs, ref sErr) == 1, sErr);
        Assert.Equal("0:Red:12:Steel,Copper::", Values(k, d));
        // The date is put back so that the next saves keep it.
        oDateFirst["CHAR_VALUE"] = "2024-03-05";

        oTools.TransactionStatus = 0;                                                               // through the gateway: UPDATE
        Row(oDs, k + 1)["CHAR_VALUE"] = "Blue";
        // Material becomes Brass alone while CHAR_LOV still lists Steel and Copper; the assert
        // below expects only Brass's pick to be stored.
        Row(oDs, k + 3)["CHAR_VALUE"] = "Brass";
        Assert.True(oCustom.SaveCustomChar(d, Doc, 0, ref oDs, ref sErr) == 1, sErr);
        Assert.Equal("0:Blue:12:Brass:2024-03-05:", Values(k, d));
        Assert.Equal($"0:{k + 3}", Picks(d));

        oTools.TransactionStatus = 1;
        // Revision 0 moves to the revision tables, values and picks alike.
        Assert.True(oCustom.ReviseCustomChar(d, Doc, ref sErr) == 1, sErr);
        Assert.Equal("0:Blue:12:Brass:2024-03-05:", Values(k, d, "CUSTOM_OBJECT_CHAR_DETAILS_REV"));
        Assert.Equal($"0:{k + 3}", Picks(d, "CUSTOM_OBJECT_CHAR_LOV_VALUES_REV"));
        // The main table now holds revision 1, which keeps Blue because Colour is inherited on
        // revise.
        Assert.StartsWith("1:Blue:", Values(k, d));
    }

    [Fact]
    public void LoadsDefinitionsValuesAndMandatoryRulesWithoutADialog()
    {
        // k is 90300; document d holds Red, 12, and Steel and Copper with both picks.
        int k = Seed(3), d = k + 10;
        Store(k, d, 0, "Red", 12, "Steel,Copper", k + 1, k + 2);
        Shared.Tools oTools = oDb.NewTools();
        Custom oCustom = new Custom(ref oTools);
        string sErr = "";

        DataSet oDs = null;                                                   // definitions only
        Assert.Equal(1, oCustom.GetCustomChar(k, Doc, ref oDs, ref sErr));
        // Five rows, one per characteristic, none of them with a value.
        Assert.Equal(5, oDs.Tables[0].Rows.Count);
        Assert.True(oDs.Tables[0].Rows.Cast<DataRow>().All(r => r["CHAR_VALUE"] == DBNull.Value));

        oDs = null;                                                           // definitions with the values joined in,
        oDb.Execute($"UPDATE CUSTOM_CHAR_MSTR SET TABLE_ID = 2 WHERE CHAR_ID = {k + 5}"); // also with MAX_TABLE_ID 2
        try { Assert.Equal(1, oCustom.GetCustomCharValues(k, d, Doc, 0, ref oDs)); }
        finally { oDb.Execute($"UPDATE CUSTOM_CHAR_MSTR SET TABLE_ID = 1 WHERE CHAR_ID = {k + 5}"); }
        // Values are taken from the stored row of d at revision 0.
        Assert.Equal("Red|12|Steel,Copper", string.Join("|", new[] { 1, 2, 3 }.Select(i => Row(oDs, k + i)["CHAR_VALUE"])));

        oDs = null;                                                           // an existing object through the gateway
        // Also five rows, now including Owner from the stored row.
        Assert.True(oCustom.LoadCustomCharValues(k, d, Doc, 0, ref oDs, 1, 0, false, ref sErr) == 1, sErr);
        Assert.Equal(5, oDs.Tables[0].Rows.Count);
        Assert.Equal("Red|12|Steel,Copper|admin", string.Join("|", new[] { 1, 2, 3, 5 }.Select(i => Row(oDs, k + i)["CHAR_VALUE"])));
        // CHAR_VALUE_ID holds Material's pick ids joined by commas, in step with its text.
        Assert.Equal($"{k + 1},{k + 2}", Row(oDs, k + 3)["CHAR_VALUE_ID"]);

        DataSet oDsNone = null;                                               // a mandatory characteristic exists
        // Returns 1 while Colour is mandatory.
        Assert.Equal(1, oCustom.CheckForMandatoryCustomProperty(k, d, (int)Shared.Enumerators.Objects.DOCUMENT, ref oDsNone, 1, 1, false, ref sErr));
        // The mandatory flag is cleared in both places, the class link and the characteristic
        // master, before -1 is expected.
        oDb.Execute($"UPDATE CUSTOM_CLASS_CHAR_MSTR SET IS_MANDATORY = 0 WHERE CLASS_ID = {k}", $"UPDATE CUSTOM_CHAR_MSTR SET IS_MANDATORY = 0 WHERE CHAR_ID = {k + 1}");
        oDsNone = null;
        Assert.Equal(-1, oCustom.CheckForMandatoryCustomProperty(k, d, (int)Shared.Enumerators.Objects.DOCUMENT, ref oDsNone, 1, 1, false, ref sErr));
        Assert.Equal(-1, oCustom.CheckForMandatoryCustomProperty(k, d, (int)Shared.Enumerators.Objects.DOCUMENT, ref oDsNone, 1, 1, false, ref sErr)); // the same set handed back

        // Workflow-mandatory: the transition makes the empty 'Checked' mandatory in the entered set.
        DataSet oDsEntered = null;
        Assert.Equal(1, oCustom.GetCustomChar(k, Doc, ref oDsEntered, ref sErr));
        Row(oDsEntered, k + 1)["CHAR_VALUE"] = "Red";
        oCustom.IsForWorkflow = true;
        oCustom.OpenShowDialogue = false;
        oCustom.WorkflowData = new DataSet();
        oCustom.WorkflowData.Tables.Add(Table("WF", "FIELD_NAME,IS_MANDATORY", new object[] { $"CHAR_{k + 4}", "1" }));
        // Object id -1 and a final flag of true; the set entered above is passed in and receives
        // the workflow's rule.
        Assert.Equal(1, oCustom.LoadCustomCharValues(k, -1, Doc, 0, ref oDsEntered, 1, 1, true, ref sErr));
        // Checked, named by its CHAR_ field in the workflow table, becomes mandatory; Weight is
        // not named there and stays 0.
        Assert.Equal("1", Row(oDsEntered, k + 4)["IS_MANDATORY"].ToString());
        Assert.Equal("0", Row(oDsEntered, k + 2)["IS_MANDATORY"].ToString());
    }

    [Fact]
    public void LovLookUpsResolveCollectAndStorePicks()
    {
        // k is 90400; document d holds Steel and Copper.
        int k = Seed(4), d = k + 10, d2 = k + 11;
        Store(k, d, 0, "Red", 12, "Steel,Copper", k + 1, k + 2);
        Shared.Tools oTools = oDb.NewTools();
        Custom oCustom = new Custom(ref oTools);
        string sErr = "";

        DataTable oDt = null;                                                 // display texts -> LOV rows
        // Of the three texts, Steel (k+1) and Brass (k+3) resolve. Zinc has no LOV and is named in
        // sErr, yet the call still returns 1.
        Assert.Equal(1, oCustom.GetLovDtls(d, "IDOC_ID", k + 3, k, 0, Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.LOV_VALUE, 0, "Steel,Brass,Zinc", ref oDt, ref sErr));
        Assert.Equal($"{k + 1},{k + 3}", string.Join(",", oDt.Rows.Cast<DataRow>().Select(r => r["LOV_ID"])));
        Assert.Contains("Zinc", sErr);
        // Returns 1 when one of the texts is a value of Material, and 0 when none is.
        Assert.Equal(1, oCustom.GetLovValue(k + 3, k, "Zinc,Brass"));
        Assert.Equal(0, oCustom.GetLovValue(k + 3, k, "Zinc"));

        DataSet oDs = null;                                                   // the object's picks
        Assert.Equal(1, oCustom.GetCustomLovValues(Doc, d, 0, ref oDs, ref sErr));
        // Lists d's picks at revision 0, sorted by id.
        Assert.Equal($"{k + 1},{k + 2}", string.Join(",", oDs.Tables[0].Select("", "LOV_ID").Select(r => r["LOV_ID"])));
        oDs = null;
        Assert.Equal(1, oCustom.CollectLovValues(d, Doc, 0, ref oDs, ref sErr));
        // One row for the object with its pick texts joined; here the texts come sorted by text
        // (Copper before Steel), not by id.
        Assert.Equal("Copper,Steel", oDs.Tables[0].Rows[0]["LOV_VALUE"]);

        // New picks of one characteristic replace its unselected ones; other characteristics' picks stay.
        DataSet oDsAll = new DataSet();
        // k+1 is unselected and k+2 selected, and LOV 7 belongs to another characteristic, k+9.
        oDsAll.Tables.Add(Table("T", "CHAR_ID,LOV_ID,SELECTED", new object[] { k + 3, k + 1, 0 }, new object[] { k + 3, k + 2, 1 }, new object[] { k + 9, 7, 1 }));
        DataSet oDsNew = new DataSet();
        oDsNew.Tables.Add(Table("T", "CHAR_ID,LOV_ID,SELECTED,LOV_DISPLAY", new object[] { k + 3, k + 3, 1, "Brass" }));
        Assert.Equal(1, oCustom.CollectingCustomLovs(ref oDsAll, oDsNew, k + 3, false, ref sErr));
        // Sorted by id: LOV 7 of the other characteristic stays, unselected k+1 is dropped,
        // selected k+2 stays and Brass k+3 is added.
        Assert.Equal($"7,{k + 2},{k + 3}", string.Join(",", oDsAll.Tables[0].Select("", "LOV_ID").Select(r => r["LOV_ID"])));

        oDs = null;                                                           // the query LOV's rows
        // Runs Owner's QUERY and returns its rows: the logins in USER_MSTR, sorted by name.
        Assert.Equal(1, oCustom.LoadWrenchLov(k, k + 5, ref oDs, ref sErr));
        Assert.Equal("admin,guest", string.Join(",", oDs.Tables[0].Rows.Cast<DataRow>().Select(r => r[0])));

        // Picks of several objects in one table (its own OBJECT, OBJECT_ID, OBJECT_REV_NO per row).
        ArrayList aSql = null;
        // Each row names its own object: d gets Brass and d2 gets Steel, both at revision 0.
        DataTable oDtPicks = Table("P", "OBJECT,OBJECT_ID,OBJECT_REV_NO,CHAR_ID,LOV_ID", new object[] { Doc, d, 0, k + 3, k + 3 }, new object[] { Doc, d2, 0, k + 3, k + 1 });
        Assert.True(oCustom.SaveCustomLovInObjects(ref aSql, oDtPicks, Doc, d, 0, ref sErr) == 1, sErr);
        // d's earlier Steel and Copper picks are replaced by Brass alone.
        Assert.Equal($"0:{k + 3}", Picks(d));
        Assert.Equal($"0:{k + 1}", Picks(d2));

        // A document's values as gateway rows: one per LOV pick with its id, one per other value.
        DataSet oDsValues = null;
        // d2 has no stored details row in this test, but its picks from the step above come back.
        Assert.Equal(1, oCustom.LoadCustomCharValues(k, d2, Doc, 0, ref oDsValues, 1, 0, false, ref sErr));
        Row(oDsValues, k + 3)["CHAR_VALUE"] = "Steel,Brass";
        Row(oDsValues, k + 3)["CHAR_VALUE_ID"] = $"{k + 1},{k + 3}";
        // A date with a time, entered as the caller types it; the output writes it with slashes.
        Row(oDsValues, k + 4)["CHAR_VALUE"] = "2024-03-05 10:30";
        // PROCESS_ID, OBJECT_ID, OBJECT_TYPE and LOV_ID are int columns, and the others are
        // string.
        DataTable oDtOut = Table("OUT", "PROCESS_ID,OBJECT_ID,OBJECT_TYPE,CHAR_FIELD,CHAR_VALUE,LOV_ID");
        Assert.Equal(1, oCustom.FormatDocumentCustomChars(ref oDtOut, d2, oDsValues, ref sErr));
        // Rows are sorted by field, then LOV id. Material gives one row per pick (Steel with k+1,
        // Brass with k+3), and the date row has no LOV id and uses slashes.
        Assert.Equal($"CHAR_{k + 3}:Steel:{k + 1},CHAR_{k + 3}:Brass:{k + 3},CHAR_{k + 4}:2024/03/05 10:30:",
            string.Join(",", oDtOut.Select($"CHAR_FIELD IN ('CHAR_{k + 3}','CHAR_{k + 4}')", "CHAR_FIELD, LOV_ID").Select(r => r["CHAR_FIELD"] + ":" + r["CHAR_VALUE"] + ":" + r["LOV_ID"])));
        // Two pick rows plus one each for Colour, Weight, Checked and Owner make six.
        Assert.Equal(6, oDtOut.Rows.Count);
    }

    [Fact]
    public void ChecksAndRulesAnswerFromTheLinksAndValues()
    {
        // Here k is 90500.
        int k = Seed(5), d = k + 10;
        // Class k+50, with characteristic k+51, is linked to no object type.
        oDb.Execute($"INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES ({k + 50}, N'Spare {k}')",
            $"INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, FIELD_SIZE, FIELD_NAME) VALUES ({k + 51}, N'Spare {k}', 1, 20, N'CHAR_{k + 51}')",
            $"INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES ({k + 50}, {k + 51})");
        Shared.Tools oTools = oDb.NewTools();
        Custom oCustom = new Custom(ref oTools);
        string sErr = "", sMail = "";
        bool bMail = false, bLinked = false;
        using Ui ui = new Ui();                                               // answers a message box, should one come

        DataSet oDs = new DataSet();
        // Lists the classes, with IS_SELECTED 1 for class k, which is linked to node k, and 0 for
        // the spare class.
        Assert.Equal(1, oCustom.ListAssignedCLass(k, Doc, ref oDs, ref sErr));
        Assert.Equal("1", oDs.Tables[0].Select("CLASS_ID=" + k)[0]["IS_SELECTED"].ToString());
        Assert.Equal("0", oDs.Tables[0].Select("CLASS_ID=" + (k + 50))[0]["IS_SELECTED"].ToString());
        Assert.Equal(1, oCustom.CheckClassIsAssigned(k, ref sErr));
        Assert.Equal(0, oCustom.CheckClassIsAssigned(k + 50, ref sErr));
        // Returns the id of the class that holds Colour, and 0 for an id no class has.
        Assert.Equal(k, oCustom.CheckCharInClass(k + 1, ref sErr));
        Assert.Equal(0, oCustom.CheckCharInClass(k + 99, ref sErr));
        // No value is stored for Colour yet.
        Assert.Equal(0, oCustom.CharHasValue(k + 1, ref sErr));
        // Nothing is stored yet, so the class list answers 0.
        Assert.Equal(0, oCustom.CheckClassCanbeDelinked(k, k.ToString(), Doc, ref sErr));
        Assert.Equal(1, oCustom.CheckIsAssigned(k, k + 3, k + 1, ref sErr));

        // Storing values for d gives class k stored values.
        Store(k, d, 0, "Red", 12, "Steel", k + 1);
        Assert.Equal(1, oCustom.CharHasValue(k + 1, ref sErr));
        // The id list can name several classes, here k and k+50.
        Assert.Equal(1, oCustom.CheckClassCanbeDelinked(k, k + "," + (k + 50), Doc, ref sErr));
        // The overload that takes the class id as a number also sets bLinked.
        Assert.Equal(1, oCustom.CheckClassCanbeDelinked(k, k, Doc, ref sMail, ref bMail, ref bLinked, ref sErr));
        Assert.True(bLinked);

        // Dependent values: Weight 13 sets Colour Blue (rule position 2), Weight 12 would set Red.
        oDb.Execute($"INSERT INTO CLASS_CHAR_DEPENDENCIES (CLASS_ID, CHAR_ID, DEP_CHAR_IDS, POSITION, VALUE) VALUES " +
            $"({k}, {k + 2}, N'#{k + 2}#', 1, N'12'), ({k}, {k + 1}, N'#{k + 2}#', 1, N'Red'), ({k}, {k + 2}, N'#{k + 2}#', 2, N'13'), ({k}, {k + 1}, N'#{k + 2}#', 2, N'Blue')");
        // All the rules share DEP_CHAR_IDS #k+2#, which is Weight. At each POSITION the Weight row
        // is the condition and the Colour row is the value to set: position 1 pairs 12 with Red,
        // and position 2 pairs 13 with Blue.
        DataSet oDsProps = new DataSet();
        // Row works on this table because it has a CHAR_ID column; Colour starts empty and Weight
        // is 13.
        oDsProps.Tables.Add(Table("PROPS", "CLASS_ID,CHAR_ID,DATA_TYPE,VALUE", new object[] { k, k + 1, 1, "" }, new object[] { k, k + 2, 0, "13" }));
        Assert.True(oCustom.Apply_Dependant_CustomProperty(k, k + 2, ref oDsProps, ref sErr) == 1, sErr);
        // Weight 13 matches position 2, so Colour becomes Blue.
        Assert.Equal("Blue", Row(oDsProps, k + 1)["VALUE"]);
        Assert.Empty(ui.Messages);
    }

    [Fact]
    public void MandatoryEmptyOrTextInANumberGivesTheDialogsMessageAndSavesNothing()
    {
        // k is 90600, and nothing is stored.
        int k = Seed(6), d = k + 10;
        Shared.Tools oTools = oDb.NewTools();
        Custom oCustom = new Custom(ref oTools);
        DataSet oDs = null;
        string sErr = "";
        using (Ui ui = new Ui())
        {
            ui.OnDialog<frmCUstomCharValues>(f =>
            {
                // Colour is mandatory and empty, which gives the first message.
                Ui.Click(f, "btnOk_Click");                                   // Colour (mandatory) empty
                Row(f.Datasourse, k + 1)["CHAR_VALUE"] = "Red";
                // Text is put into Weight, a number characteristic.
                Row(f.Datasourse, k + 2)["CHAR_VALUE"] = "twelve";
                Ui.Click(f, "btnOk_Click");                                   // text in the number Weight
                // The value is refused, so the dialog stays open and is cancelled next.
                Assert.True(f.Visible);
                Ui.Click(f, "btnCancel_Click");
            });
            // The empty mandatory value makes ShowCustomCharValues open the dialog (MandatoryCheck 1).
            Assert.Equal(1, oCustom.ShowCustomCharValues(k, d, Doc, ref oDs, 1, 1, false, ref sErr));
            // Two messages, in the order of the two OK clicks.
            Assert.Equal(2, ui.Messages.Count);
            Assert.Contains($"Colour {k}", ui.Messages[0]);
            Assert.Contains($"Weight {k}", ui.Messages[1]);
            Assert.Contains("numeric", ui.Messages[1]);
        }
        Assert.Equal(0, oCustom.iUpdated);                                    // so the host saves nothing
        Assert.Equal("", Values(k, d));
        // The Red entered in the dialog is not handed back after Cancel.
        Assert.Equal(DBNull.Value, Row(oDs, k + 1)["CHAR_VALUE"]);
    }

    [Fact]
    public void LoadForAnExistingObjectGivesTheLoginOnlyWhatGetCustomCharDetailsGivesIt()
    {
        // Seed(10) gives k 91000, a range apart from those of Seed(1) to Seed(9).
        int k = Seed(10), d = k + 10;
        Store(k, d, 0, "Red", 12, "");
        oDb.Execute($"ADD_CHARACTER_SEC_USER_GROUP {k},{k + 2},1,0,1,1");        // Weight: a right for Administrators only
        Shared.Tools oGuest = oDb.NewTools("guest");
        DataSet oDs = null;
        string sErr = "";
        Assert.True(new Custom(ref oGuest).LoadCustomCharValues(k, d, Doc, 0, ref oDs, 1, 0, false, ref sErr) == 1, sErr);
        // The procedure is run as guest to get the rows it returns for that login.
        string sExpected = string.Join(",", oDb.Query($"GET_CUSTOM_CHAR_DETAILS {k},0,N'guest'", "guest").Rows.Cast<DataRow>().Select(r => r["CHAR_ID"] + ":" + r["CAN_MODIFY"]));
        // Weight is missing for guest, and each other characteristic comes with CAN_MODIFY 1.
        Assert.Equal($"{k + 1}:1,{k + 3}:1,{k + 4}:1,{k + 5}:1", sExpected);
        // The load returns the same rows, in the same order.
        Assert.Equal(sExpected, string.Join(",", oDs.Tables[0].Rows.Cast<DataRow>().Select(r => r["CHAR_ID"] + ":" + r["CAN_MODIFY"])));
        Assert.Equal("Red", Row(oDs, k + 1)["CHAR_VALUE"]);
    }

    [Fact]
    public void ReviseKeepsOnlyInheritOnReviseValuesAndTheirPicks()
    {
        // Here k is 90700.
        int k = Seed(7), d = k + 10, d2 = k + 11;
        Store(k, d, 0, "Red", 12, "Steel,Copper", k + 1, k + 2);
        Store(k, d2, 0, "Rose", 13, "Brass", k + 3);
        Shared.Tools oTools = oDb.NewTools();
        Custom oCustom = new Custom(ref oTools);
        string sErr = "";
        Assert.True(oCustom.ReviseCustomChar(d, Doc, ref sErr) == 1, sErr);
        // Revision 0 is copied whole, including the owner and the date.
        Assert.Equal("0:Red:12:Steel,Copper:2024-03-05:admin", Values(k, d, "CUSTOM_OBJECT_CHAR_DETAILS_REV"));
        Assert.Equal($"0:{k + 1},0:{k + 2}", Picks(d, "CUSTOM_OBJECT_CHAR_LOV_VALUES_REV"));
        Assert.Equal("1:Red::Steel,Copper::", Values(k, d));                  // Colour, Material inherited; the rest cleared
        // Material is inherited, so its picks are recreated under revision 1.
        Assert.Equal($"1:{k + 1},1:{k + 2}", Picks(d));
        Assert.Equal("0:Rose:13:Brass:2024-03-05:admin", Values(k, d2));      // other documents untouched
        Assert.Equal($"0:{k + 3}", Picks(d2));

        // A BOM item (type 8) finds its class through its BOM header's category, and keeps its values under type 8;
        // a BOM header (type 35) with the same id is another object.
        oDb.Execute($"INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, OBJECT_CATEGORY) VALUES ({k + 60}, -1, 35, 1, N'B{k}', N'BOM {k}', {k + 61})",
            $"INSERT INTO BOM_HDR (BOM_ID, BOM_USAGE_ID, BOM_CATEGORY_ID) VALUES ({k + 62}, 1, {k + 61})",
            $"INSERT INTO BOM_DTL (BOM_ID, ITEM_ID) VALUES ({k + 62}, {d2})",
            $"INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE, OBJ_TYPE_ID, CLASS_ID, FIELD_OBJECT_TYPE) VALUES ({k + 60}, 35, {k + 60}, {k}, 0)",
            $"INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_{k + 1}, CHAR_{k + 2}) VALUES (8, {d2}, 0, N'Item', 5), (35, {d2}, 0, N'Header', 6)");
        // Revises d2 as a BOM item, type 8.
        Assert.True(oCustom.ReviseCustomChar(d2, 8, ref sErr) == 1, sErr);
        // The type 8 row moves to revision 1, keeping the inherited Colour and clearing Weight;
        // the type 35 row keeps revision 0 and both of its values.
        Assert.Equal("8:1:Item:,35:0:Header:6", string.Join(",", oDb.Query($"SELECT OBJECT_TYPE, OBJECT_REV_NO, CHAR_{k + 1}, CHAR_{k + 2} FROM CUSTOM_OBJECT_CHAR_DETAILS WHERE OBJECT_TYPE IN (8, 35) AND OBJECT_ID = {d2} ORDER BY OBJECT_TYPE")
            .Rows.Cast<DataRow>().Select(r => string.Join(":", r.ItemArray))));
    }

    [Fact]
    public void CollectLovValuesJoinsTheTextsOfSeveralPicksPerObjectAndRevision()
    {
        // Here k is 90800.
        int k = Seed(8), d = k + 10, d2 = k + 11;
        Store(k, d, 0, "Red", 12, "Steel,Copper,Brass", k + 1, k + 2, k + 3);
        // d2's values are at revision 1.
        Store(k, d2, 1, "Rose", 13, "Brass,Steel", k + 3, k + 1);
        Shared.Tools oTools = oDb.NewTools();
        Custom oCustom = new Custom(ref oTools);
        string sErr = "";
        DataSet oDs = null;
        // Ids and revisions pair by position: d at revision 0 and d2 at revision 1.
        Assert.Equal(1, oCustom.CollectLovValues(new[] { d, d2 }, Doc, new[] { 0, 1 }, ref oDs, ref sErr));
        // One row per object with its texts joined and sorted by text.
        Assert.Equal($"{d}:Brass,Copper,Steel {d2}:Brass,Steel", string.Join(" ", oDs.Tables[0].Select("", "OBJECT_ID").Select(r => r["OBJECT_ID"] + ":" + r["LOV_VALUE"])));
        // In the value and description style, each text becomes value(description).
        oTools.iCustomLOVDisplayStyle = (int)Shared.Enumerators.CustomLOVDisplay.valueanddesc;
        oDs = null;
        Assert.Equal(1, oCustom.CollectLovValues(new[] { d2 }, Doc, new[] { 1 }, ref oDs, ref sErr));
        Assert.Equal("Brass(Brass Ms),Steel(Steel S235)", oDs.Tables[0].Rows[0]["LOV_VALUE"]);
        oDs = null;
        Assert.Equal(1, oCustom.CollectLovValues(d2, Doc, 0, ref oDs, ref sErr));   // another revision: nothing
        Assert.Equal(0, oDs.Tables[0].Rows.Count);
    }

    [Fact]
    public void SearchStringRunOnTheDatabaseFindsTheObjectByItsValues()
    {
        // Here k is 90900.
        int k = Seed(9), d = k + 10;
        // Adds a fourth document under the node.
        oDb.Execute($"INSERT INTO DOC_INFO (IDOC_ID, GENO_KEY, DOC_NO) VALUES ({k + 13}, {k}, N'DOC-{k + 13}')");
        Store(k, d, 0, "Red", 12, "Steel", k + 1);                            // each other document misses one condition
        Store(k, k + 11, 0, "Red", 12, "Copper", k + 2);
        Store(k, k + 12, 0, "Rose", 12, "Steel", k + 1);
        Store(k, k + 13, 0, "Red", 13, "Steel", k + 1);
        Shared.Tools oTools = oDb.NewTools();
        Custom oCustom = new Custom(ref oTools);
        string sErr = "", sJoin = "", sWhere = "", sLovJoin = "";
        DataSet oDs = null;
        Assert.Equal(1, oCustom.GetCustomChar(k, Doc, ref oDs, ref sErr));
        // Rose, stored for k+12, does not begin with these two letters, so that document drops
        // out.
        Row(oDs, k + 1)["CHAR_VALUE"] = "Re";                                 // text: starts with
        Row(oDs, k + 2)["CHAR_VALUE"] = "12";                                 // number: equals
        Row(oDs, k + 3)["CHAR_VALUE"] = "Steel";                              // LOV: picked (CHAR_LOV)
        // The pick behind Material's condition, with LOGIC 0.
        oDs.Tables.Add(Table("CHAR_LOV", "CHAR_ID,CLASS_ID,LOV_ID,LOGIC", new object[] { k + 3, k, k + 1, 0 }));
        // Builds SQL fragments: sJoin joins the value tables onto DOC_INFO, and sWhere holds the
        // conditions.
        Assert.True(oCustom.GetSearchString(Doc, ref oDs, ref sJoin, ref sWhere, ref sLovJoin, ref sErr) == 1, sErr);
        // The fragments go into a plain query on DOC_INFO limited to node k, with sWhere placed
        // directly after the node condition.
        DataTable oFound = oDb.Query($"SELECT DISTINCT DOC_INFO.IDOC_ID FROM DOC_INFO {sJoin} WHERE DOC_INFO.GENO_KEY = {k} {sWhere}");
        // Only d meets all three conditions: k+11 has Copper, k+12 has Rose and k+13 has weight
        // 13.
        Assert.Equal(d.ToString(), string.Join(",", oFound.Rows.Cast<DataRow>().Select(r => r[0])));

        // two dates, each a from and a to row: Issued (read first) in January or February, then Checked from March on, its to left empty
        oDb.Execute($"INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, FIELD_SIZE, DECIMAL_SIZE, IS_MANDATORY, LOV_TYPE, QUERY, FIELD_NAME) VALUES ({k + 6}, N'Issued {k}', 3, 20, 0, 0, 0, NULL, N'CHAR_{k + 6}')",
            $"INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, OBJECT_TYPE, FIELD_NAME) VALUES ({k + 6}, 0, N'CHAR_{k + 6}')",
            $"INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID, IS_MANDATORY, INHERIT_ON_REVISE) VALUES ({k}, {k + 6}, 0, 0)",
            $"ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS ADD CHAR_{k + 6} DATETIME", $"ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS_REV ADD CHAR_{k + 6} DATETIME",
            $"UPDATE CUSTOM_OBJECT_CHAR_DETAILS SET CHAR_{k + 6} = N'2024/02/01' WHERE OBJECT_TYPE = 0 AND OBJECT_ID = {d}");
        // Loads fresh definitions, now six with Issued, and empties the fragments so the second
        // search does not add to the first.
        oDs = null;
        sJoin = sWhere = sLovJoin = "";
        Assert.Equal(1, oCustom.GetCustomChar(k, Doc, ref oDs, ref sErr));
        // For each date the existing row becomes the from bound and a copy becomes the to bound;
        // Checked's to bound is empty, so it has no upper limit.
        foreach (object[] aBounds in new[] { new object[] { k + 6, "2024/01/01", "2024/02/28" }, new object[] { k + 4, "2024/03/01", "" } })
        {
            Row(oDs, (int)aBounds[0])["CHAR_VALUE"] = aBounds[1];
            // ImportRow appends a copy of the row, which already holds the from bound, at the end
            // of the table.
            oDs.Tables[0].ImportRow(Row(oDs, (int)aBounds[0]));
            // The copy just appended is the last row, and it takes the to bound.
            oDs.Tables[0].Rows[oDs.Tables[0].Rows.Count - 1]["CHAR_VALUE"] = aBounds[2];
        }
        Assert.True(oCustom.GetSearchString(Doc, ref oDs, ref sJoin, ref sWhere, ref sLovJoin, ref sErr) == 1, sErr);
        oFound = oDb.Query($"SELECT DISTINCT DOC_INFO.IDOC_ID FROM DOC_INFO {sJoin} WHERE DOC_INFO.GENO_KEY = {k} {sWhere}");
        // Only d has an Issued value, and it falls inside the range. Checked's from bound comes
        // before the date Store writes for every document, so Checked excludes none of them.
        Assert.Equal(d.ToString(), string.Join(",", oFound.Rows.Cast<DataRow>().Select(r => r[0])));
    }
}
