// Tests of the characteristics master: frmCustomCharMaster opened as the example opens it, its New /
// Edit / View / Remove / Search / View LOV handlers and the frmNewCustomChar dialog, on the PostgreSQL database
// (CREATE_CUSTOM_CHAR, SP_VALIDATE_CHARACTER_CAN_DELETE, Custom.CharHasValue, ALTER/DROP COLUMN through the bridge).
// Each test creates its own characteristics with unique names.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CustomProperties;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

/// <summary>
/// Tests in this class share the DatabaseFixture database with the other "Database" collection
/// tests, and xUnit does not run tests of one collection in parallel with each other. Rows that
/// other tests leave behind stay visible, which is why every name here is made unique.
/// </summary>
[Collection("Database")]
public class CharacteristicMasterTests
{
    readonly DatabaseFixture oDb;
    public CharacteristicMasterTests(DatabaseFixture oDb) { this.oDb = oDb; }

    /// <summary>
    /// Appends the first six hex digits of a new GUID, e.g. "Colour" becomes "Colour 3f9a1c".
    /// Create, the CHAR_NAME lookups and Listed all find a characteristic by name alone.
    /// </summary>
    static string Unique(string sName) => sName + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>Creates a characteristic through the procedure the dialog calls; returns its CHAR_ID.</summary>
    int Create(string sName, int iType, int iWidth, int iLov = 0)
    {
        // The procedure takes its arguments by position: name, data type, width, two zeros, the
        // list flag and an empty string. The CHAR_ID is then read back by name, so a repeated name
        // would make Rows[0] return either match.
        oDb.Execute($"CREATE_CUSTOM_CHAR  N'{sName}',{iType},{iWidth},0,0,{iLov}, N''");
        return (int)oDb.Query($"SELECT CHAR_ID FROM CUSTOM_CHAR_MSTR WHERE CHAR_NAME = N'{sName}'").Rows[0][0];
    }

    /// <summary>The column's type in both value tables, e.g. "character varying(30)|character varying(30)"; "" when absent.</summary>
    string ColumnTypes(int iCharId) => string.Join("|", oDb.Query(
        "SELECT format_type(a.atttypid, a.atttypmod) FROM pg_attribute a WHERE a.attname = 'char_" + iCharId + "' AND NOT a.attisdropped " +
        "AND a.attrelid IN ('custom_object_char_details'::regclass, 'custom_object_char_details_rev'::regclass) ORDER BY a.attrelid::regclass::text")
        .Rows.Cast<DataRow>().Select(r => r[0].ToString()));

    /// <summary>
    /// sWhere is pasted into the query as it stands. Convert.ToInt32 copes with COUNT(*) coming
    /// back as a wider integer type.
    /// </summary>
    int CountRows(string sWhere) => Convert.ToInt32(oDb.Query("SELECT COUNT(*) FROM CUSTOM_CHAR_MSTR WHERE " + sWhere).Rows[0][0]);

    /// <summary>
    /// The constructor takes Tools by ref, so the local copy of the parameter is what gets passed.
    /// </summary>
    static frmCustomCharMaster Master(Shared.Tools oTools) => Ui.Show(new frmCustomCharMaster(ref oTools));

    /// <summary>
    /// Selects the grid row of a characteristic so that the Edit, Remove and View handlers act on
    /// it.
    /// </summary>
    static void FocusChar(frmCustomCharMaster f, int iCharId)
    {
        GridView oView = Ui.Field<GridView>(f, "gvChar");
        // Searches from row handle 0 down the CHAR_ID column. A negative handle means the row is
        // not loaded, and the assert then reports which id was missing.
        int iRow = oView.LocateByValue(0, oView.Columns["CHAR_ID"], iCharId);
        Assert.True(iRow >= 0, "no row for CHAR_ID " + iCharId);
        oView.FocusedRowHandle = iRow;
        // Lets the focus-change events run before the test clicks a handler that reads the focused
        // row.
        Application.DoEvents();
    }

    static DataRow GridRow(frmCustomCharMaster f)
    {
        GridView oView = Ui.Field<GridView>(f, "gvChar");
        // Reads the data row behind the focused handle, e.g. to check that a new characteristic
        // ends up focused.
        return oView.GetDataRow(oView.FocusedRowHandle);
    }

    /// <summary>
    /// Looks in the form's loaded data set rather than at the grid's visible rows.
    /// </summary>
    static bool Listed(frmCustomCharMaster f, string sName) =>
        Ui.Field<DataSet>(f, "oDsChar").Tables[0].Rows.Cast<DataRow>().Any(r => r["CHAR_NAME"].ToString() == sName);

    /// <summary>Runs a handler of the dialog after the Ui timer's tick that handed it over (so its message boxes get answered).</summary>
    static void Later(Form d, string sHandler) => d.BeginInvoke((Action)(() => Ui.Click(d, sHandler)));

    /// <summary>
    /// Sets the dialog's inputs the way a user would. The data type is chosen by its display text,
    /// so sType must be one of the combo's items, such as "Text", "Number" or "Date".
    /// </summary>
    static void Fill(frmNewCustomChar d, string sName, string sType, string sWidth)
    {
        Ui.Field<TextBox>(d, "txtName").Text = sName;
        Ui.Field<ComboBox>(d, "cboDataType").SelectedItem = sType;
        Ui.Field<TextBox>(d, "txtWidth").Text = sWidth;
        Application.DoEvents();
    }

    [Fact]
    public void New_AddsRowAndColumnsShownInList_RemoveTakesThemAway()
    {
        string sName = Unique("Colour");
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmCustomCharMaster f = Master(oTools);
            // The dialog callback is registered before the click because tbsNew_Click opens
            // frmNewCustomChar itself. OK is pressed through Later so that its message boxes are
            // answered.
            ui.OnDialog<frmNewCustomChar>(d => { Fill(d, sName, "Text", "30"); Later(d, "btnOk_Click"); });
            Ui.Click(f, "tbsNew_Click");
            Assert.Contains("M_531", ui.Messages);

            DataRow oRow = oDb.Query($"SELECT CHAR_ID, DATA_TYPE, FIELD_SIZE, LOV_TYPE, FIELD_NAME, TABLE_ID FROM CUSTOM_CHAR_MSTR WHERE CHAR_NAME = N'{sName}'").Rows[0];
            int iCharId = (int)oRow["CHAR_ID"];
            // Skip(1) drops CHAR_ID. For a Text characteristic of width 30 with no list, the row
            // should hold DATA_TYPE 1, FIELD_SIZE 30, LOV_TYPE 0, FIELD_NAME "CHAR_<id>" and
            // TABLE_ID 1.
            Assert.Equal($"1,30,0,CHAR_{iCharId},1", string.Join(",", oRow.ItemArray.Skip(1)));
            // The new value column must exist with the same type in both value tables.
            Assert.Equal("character varying(30)|character varying(30)", ColumnTypes(iCharId));
            Assert.True(Listed(f, sName));
            Assert.Equal(iCharId, Convert.ToInt32(GridRow(f)["CHAR_ID"]));

            // Answers Yes to the remove confirmation. Removing must take the master row, both
            // columns and the list entry away.
            ui.Answer = DialogResult.Yes;
            Ui.Click(f, "tsbRemove_Click");
            Assert.Contains("M_334", ui.Messages);
            Assert.Equal(0, CountRows("CHAR_ID = " + iCharId));
            Assert.Equal("", ColumnTypes(iCharId));
            Assert.False(Listed(f, sName));
            f.Close();
        }
    }

    [Fact]
    public void EditAndRemove_RefusedWhileValuesExist_ViewStillShowsIt()
    {
        string sName = Unique("Serial");
        int iCharId = Create(sName, 1, 20);
        // Giving one object a value for the characteristic is what makes the form refuse Edit and
        // Remove below.
        oDb.Execute($"INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_{iCharId}) VALUES (0, {iCharId}, 0, N'SN-1')");
        Shared.Tools oTools = oDb.NewTools();
        bool bOpened = false;
        using (Ui ui = new Ui())
        {
            frmCustomCharMaster f = Master(oTools);
            // If the refused Edit still opened the dialog, bOpened would turn true and the test
            // would fail.
            ui.OnDialog<frmNewCustomChar>(d => { bOpened = true; d.Close(); });
            FocusChar(f, iCharId);
            Ui.Click(f, "tsbEdit_Click");
            Assert.Contains("M_7836", ui.Messages);
            Assert.False(bOpened);

            ui.Answer = DialogResult.Yes;
            Ui.Click(f, "tsbRemove_Click");
            Assert.Contains("M_3778", ui.Messages);
            Assert.DoesNotContain("M_334", ui.Messages);
            Assert.Equal(1, CountRows("CHAR_ID = " + iCharId));
            // The refused Remove must also leave the value column at its original varchar(20).
            Assert.Equal("character varying(20)|character varying(20)", ColumnTypes(iCharId));

            string sView = null;
            // The View dialog is inspected in this callback and closed through BeginInvoke, after
            // the callback returns.
            ui.OnDialog<frmNewCustomChar>(d =>
            {
                sView = Ui.Field<TextBox>(d, "txtName").Text + "," + Ui.Field<TextBox>(d, "txtWidth").Text + "," +
                    Ui.Field<Button>(d, "btnOk").Enabled + "," + Ui.Field<TextBox>(d, "txtName").Enabled;
                d.BeginInvoke((Action)d.Close);
            });
            FocusChar(f, iCharId);
            Ui.Click(f, "gvChar_DoubleClick");
            // View mode shows the saved name and width but disables both OK and the name box, e.g.
            // "Serial ab12cd,20,False,False".
            Assert.Equal($"{sName},20,False,False", sView);
            Assert.DoesNotContain("M_7837", ui.Messages);
            f.Close();
        }
    }

    [Fact]
    public void Remove_RefusedWhileInAClass()
    {
        string sName = Unique("Grade");
        int iCharId = Create(sName, 1, 10);
        // The class id is derived from the unique CHAR_ID, offset by 100000, so runs and tests do
        // not clash on CLASS_ID.
        oDb.Execute($"INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES ({iCharId + 100000}, N'Class of {sName}')",
            $"INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES ({iCharId + 100000}, {iCharId})");
        Shared.Tools oTools = oDb.NewTools();
        string sShown = null;
        using (Ui ui = new Ui())
        using (Timer oCloser = new Timer { Interval = 50 })
        {
            // ShowDetailErrorGrid opens the host's error grid (a form of the stubs); read its grid and close it.
            oCloser.Tick += (s, e) =>
            {
                // Every 50 ms the timer looks for a visible PickDialog, the form in which
                // ShowDetailErrorGrid lists the blocking classes.
                Form oGrid = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == "PickDialog" && o.Visible);
                if (oGrid == null) return;
                // The grid is taken either from the dialog's own controls or from one level of
                // nesting below them.
                DataGridView oDgv = oGrid.Controls.OfType<DataGridView>().FirstOrDefault()
                    ?? oGrid.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<DataGridView>()).First();
                // Records the headers and the first row as "headers=cells", e.g.
                // "Characteristic,Class=Grade 1a2b3c,Class of Grade 1a2b3c".
                sShown = string.Join(",", oDgv.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)) + "=" +
                    string.Join(",", oDgv.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                oGrid.Close();
            };
            oCloser.Start();
            frmCustomCharMaster f = Master(oTools);
            FocusChar(f, iCharId);
            ui.Answer = DialogResult.Yes;
            Ui.Click(f, "tsbRemove_Click");
            Assert.Equal($"Characteristic,Class={sName},Class of {sName}", sShown);
            Assert.Equal(1, CountRows("CHAR_ID = " + iCharId));
            Assert.NotEqual("", ColumnTypes(iCharId));
            f.Close();
        }
    }

    [Fact]
    public void New_HarmlessMistakes_GiveMessageAndWriteNothing()
    {
        string sName = Unique("Depth");
        // Counting every master row before and after proves that none of the three mistakes
        // inserted anything.
        int iBefore = CountRows("1 = 1");
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmNewCustomChar d = Ui.Show(new frmNewCustomChar(ref oTools));
            Fill(d, "  ", "Text", "30");
            Ui.Click(d, "btnOk_Click");
            // A blank name (two spaces) gives M_912 and no other message.
            Assert.Equal(new[] { "M_912" }, ui.Messages);

            Fill(d, sName, "Text", "0");
            Ui.Click(d, "btnOk_Click");
            // A zero width gives its message through Tools.GetMessage with a number, which yields
            // "Message " + id + ": " + text, here "Message 1500038: M_934".
            Assert.Equal("M_912|Message 1500038: M_934", string.Join("|", ui.Messages));

            // A Number characteristic of width 16 is refused with M_669.
            Fill(d, sName, "Number", "16");
            Ui.Click(d, "btnOk_Click");
            Assert.Equal("M_669", ui.Messages.Last());
            Assert.Equal(iBefore, CountRows("1 = 1"));
            d.Close();
        }
    }

    [Fact]
    public void Edit_WidthAndTypeChangesReachTheColumns()
    {
        string sName = Unique("Length");
        int iCharId = Create(sName, 1, 20);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmCustomCharMaster f = Master(oTools);
            FocusChar(f, iCharId);
            // First edit: Text width 20 to 40. The next two change the type to Number of width 6
            // and then to Date with an empty width.
            ui.OnDialog<frmNewCustomChar>(d => { Ui.Field<TextBox>(d, "txtWidth").Text = "40"; Later(d, "btnOk_Click"); });
            Ui.Click(f, "tsbEdit_Click");
            Assert.Contains("M_535", ui.Messages);
            Assert.Equal("character varying(40)|character varying(40)", ColumnTypes(iCharId));
            Assert.Equal(1, CountRows($"CHAR_ID = {iCharId} AND DATA_TYPE = 1 AND FIELD_SIZE = 40"));

            // The row is focused again before each edit, and each edit opens a fresh dialog with
            // its own callback.
            FocusChar(f, iCharId);
            ui.OnDialog<frmNewCustomChar>(d => { Fill(d, sName, "Number", "6"); Later(d, "btnOk_Click"); });
            Ui.Click(f, "tsbEdit_Click");
            Assert.Equal("integer|integer", ColumnTypes(iCharId));
            // Number maps to DATA_TYPE 0 and an integer column whatever the width. Date maps to
            // DATA_TYPE 3, FIELD_SIZE 0 and a timestamp column.
            Assert.Equal(1, CountRows($"CHAR_ID = {iCharId} AND DATA_TYPE = 0 AND FIELD_SIZE = 6"));

            FocusChar(f, iCharId);
            ui.OnDialog<frmNewCustomChar>(d => { Fill(d, sName, "Date", ""); Later(d, "btnOk_Click"); });
            Ui.Click(f, "tsbEdit_Click");
            Assert.Equal("timestamp without time zone|timestamp without time zone", ColumnTypes(iCharId));
            Assert.Equal(1, CountRows($"CHAR_ID = {iCharId} AND DATA_TYPE = 3 AND FIELD_SIZE = 0"));
            // Each of the three saves must report M_535 exactly once.
            Assert.Equal(3, ui.Messages.Count(m => m == "M_535"));
            f.Close();
        }
    }
    [Fact]
    public void Search_FiltersByNameAndKeepsTheTextInTheCacheFile_ClearShowsAllAgain()
    {
        string sPrefix = Unique("Finish");
        // Two names share the search prefix and a third does not, so the search must return
        // exactly iA and iB.
        int iA = Create(sPrefix + " inner", 1, 10), iB = Create(sPrefix + " outer", 1, 10), iOther = Create(Unique("Paint"), 1, 10);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmCustomCharMaster f = Master(oTools);
            Ui.Field<ToolStripComboBox>(f, "tsLookFor").Text = sPrefix;
            Ui.Click(f, "tsbtnSearch_Click");
            DataTable oShown = (DataTable)Ui.Field<DevExpress.XtraGrid.GridControl>(f, "grdChar").DataSource;
            Assert.Equal(new[] { iA, iB }, oShown.Rows.Cast<DataRow>().Select(r => (int)r["CHAR_ID"]).OrderBy(i => i));
            // Neither match is linked to a class, so the class column reads "Not assigned".
            Assert.Equal("Not assigned", oShown.Rows[0]["CLASS_NAME"]);

            DataSet oCache = new DataSet();
            // The search text is stored in Cache\CurrentSearchValues.XML under ApplicationPath,
            // the folder the Tools constructor creates. ReadSchema keeps the stored column types.
            oCache.ReadXml(System.IO.Path.Combine(oTools.ApplicationPath, "Cache", "CurrentSearchValues.XML"), XmlReadMode.ReadSchema);
            // The row is keyed by login and module. The test relies on NewTools() logging in as
            // "admin".
            Assert.Single(oCache.Tables[0].Select($"SEARCH_VALUE = '{sPrefix}' AND LOGIN_NAME = 'admin' AND SEARCH_MODULE = 0"));
            Assert.Contains(sPrefix, Ui.Field<ToolStripComboBox>(f, "tsLookFor").Items.Cast<string>());

            Ui.Click(f, "tsbClear_Click");
            oShown = (DataTable)Ui.Field<DevExpress.XtraGrid.GridControl>(f, "grdChar").DataSource;
            Assert.Contains(iOther, oShown.Rows.Cast<DataRow>().Select(r => (int)r["CHAR_ID"]));
            Assert.Equal("", Ui.Field<ToolStripComboBox>(f, "tsLookFor").Text);
            f.Close();
            // A newly opened master form must offer the earlier search text again, read back from
            // the cache file.
            Assert.Contains(sPrefix, Ui.Field<ToolStripComboBox>(Master(oTools), "tsLookFor").Items.Cast<string>());
        }
    }
    [Fact]
    public void ViewLov_OpensTheClassListOnlyForAListCharacteristicInAClass()
    {
        string sName = Unique("Material");
        // Three cases: a list characteristic in a class, a list characteristic in no class, and a
        // plain one (list flag 0).
        int iInClass = Create(sName, 1, 50, 1), iLoose = Create(Unique("Coating"), 1, 50, 1), iFree = Create(Unique("Remark"), 1, 50);
        oDb.Execute($"INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES ({iInClass + 100000}, N'Class of {sName}')",
            $"INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES ({iInClass + 100000}, {iInClass})");
        Shared.Tools oTools = oDb.NewTools();
        string sOpened = null;
        using (Ui ui = new Ui())
        {
            frmCustomCharMaster f = Master(oTools);
            ui.OnDialog<frmClassCharLov>(d =>
            {
                // Reads the dialog's private fields, e.g. "100123,123,Material 9f8e7d,Text,50".
                sOpened = Ui.Field<int?>(d, "iClassId") + "," + Ui.Field<int?>(d, "iCharId") + "," + Ui.Field<string>(d, "sCharName") + "," + d.sDataType + "," + d.iWidth;
                d.BeginInvoke((Action)d.Close);
            });
            FocusChar(f, iInClass);
            Ui.Click(f, "tbsViewLOV_Click");
            Assert.Equal($"{iInClass + 100000},{iInClass},{sName},Text,50", sOpened);

            FocusChar(f, iLoose);
            Ui.Click(f, "tbsViewLOV_Click");
            FocusChar(f, iFree);
            Ui.Click(f, "tbsViewLOV_Click");
            // The two refused cases each give their own message, in click order, and no dialog
            // opens.
            Assert.Equal(new[] { "M_4116", "M_4118" }, ui.Messages);
            f.Close();
        }
    }

    [Fact]
    public void ValidateQuery_RunsTheQueryOnTheDatabaseAndChecksItsShape()
    {
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmNewCustomChar d = Ui.Show(new frmNewCustomChar(ref oTools));
            // Index 2 of cmbCharType makes the dialog offer the query box and btnValidate.
            Ui.Field<ComboBox>(d, "cmbCharType").SelectedIndex = 2;
            RichTextBox rtbSql = Ui.Field<RichTextBox>(d, "rtbSql");
            Fill(d, Unique("Order type"), "Text", "50");
            foreach (string sQuery in new[] { "SELECT ORDER_TYPE_DESC FROM ORDER_TYPE_MSTR", "SELECT ORDER_TYPE_DESC FROM NO_SUCH_TABLE",
                "SELECT ORDER_TYPE_ID, ORDER_TYPE_DESC, 1 AS X FROM ORDER_TYPE_MSTR" })
            {
                rtbSql.Text = sQuery;
                Ui.Click(d, "btnValidate_Click");
            }
            Fill(d, Unique("Order type"), "Number", "5");
            rtbSql.Text = "SELECT ORDER_TYPE_DESC FROM ORDER_TYPE_MSTR";
            Ui.Click(d, "btnValidate_Click");
            // Messages, in order: a valid one-column query passes; a missing table, three columns,
            // and a text column for a Number characteristic are each refused with a different
            // code.
            Assert.Equal(new[] { "Query validated successfully.", "M_17575", "M_17577", "M_17578" }, ui.Messages);
            d.Close();
        }
    }

    [Fact]
    public void Rights_LoginWithoutRightsIsRefused_NothingOpensOrGoes()
    {
        int iCharId = Create(Unique("Voltage"), 0, 5);
        // "guest" is assumed to be in no admin group and to hold no SECURITY_RIGHTS row, so every
        // check fails.
        Shared.Tools oTools = oDb.NewTools("guest");
        bool bOpened = false;
        using (Ui ui = new Ui())
        {
            frmCustomCharMaster f = Master(oTools);
            ui.OnDialog<frmNewCustomChar>(d => { bOpened = true; d.BeginInvoke((Action)d.Close); });
            Ui.Click(f, "tbsNew_Click");
            FocusChar(f, iCharId);
            Ui.Click(f, "tsbEdit_Click");
            ui.Answer = DialogResult.Yes;
            Ui.Click(f, "tsbRemove_Click");
            Assert.False(bOpened);
            // Word 4 of the refusal text is the access kind, e.g. "User 'guest' has no Add right
            // on ..." splits into User, 'guest', has, no, Add.
            Assert.Equal(new[] { "Add", "Modify", "Delete" }, ui.Messages.Select(m => m.Split(' ')[4]));
            Assert.Equal(1, CountRows("CHAR_ID = " + iCharId));
            // Type 0 with width 5 gave an integer column, and the refused actions must leave it
            // unchanged.
            Assert.Equal("integer|integer", ColumnTypes(iCharId));
            f.Close();
        }
    }
}
