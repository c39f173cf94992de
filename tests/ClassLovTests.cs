// Tests of class <-> characteristic links (frmClassCharLinkList -> frmCustomCharLink -> frmClassCharacterlink,
// SP_VALIDATE_CLASS_CHARACTER_CAN_DELINK, CLEAR_CUSTOM_VALUES_CHAR), a class characteristic's LOV (frmClassCharLov with
// its project subsets through frmSelectLOVs, the Excel template and bulk import) and the LOV picker frmSearchLOV, driven
// through their handlers on the PostgreSQL database. Each test makes its own class, characteristics and project.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomProperties;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

[Collection("Database")]
public class ClassLovTests
{
    /// <summary>
    /// The fixture is shared by every test class in the "Database" collection. xUnit runs the tests
    /// of one collection one at a time, so the ids computed by NextId are read and then used
    /// without another test inserting in between.
    /// </summary>
    readonly DatabaseFixture oDb;
    /// <summary>
    /// This field is not readonly because the forms take it by ref, and C# does not allow a
    /// readonly field to be passed by ref outside a constructor. Each test instance gets its own
    /// Tools object from NewTools.
    /// </summary>
    Shared.Tools oTools;
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets six fresh hex characters. They
    /// are appended to every name and number the test creates, which keeps NewChar's lookup by name
    /// and the text assertions (for example "Flow 1a2b3c") unique across runs.
    /// </summary>
    readonly string sTag = Guid.NewGuid().ToString("N").Substring(0, 6);
    /// <summary>
    /// The constructor only stores the fixture and a new Tools object; all data is made inside each
    /// test.
    /// </summary>
    public ClassLovTests(DatabaseFixture oDb) { this.oDb = oDb; oTools = oDb.NewTools(); }

    #region setup and user actions
    /// <summary>
    /// Returns one more than the largest key, or 1 on an empty table because of COALESCE. For
    /// example, a table whose largest CLASS_ID is 41 gives 42. The value is converted through
    /// Convert.ToInt32, because the database may return a wider integer type.
    /// </summary>
    int NextId(string sTable, string sKey) => Convert.ToInt32(oDb.Query($"SELECT COALESCE(MAX({sKey}),0)+1 FROM {sTable}").Rows[0][0]);

    /// <summary>A class (no form creates classes) with its characteristics linked, as frmClassCharacterlink's OK writes them.</summary>
    int NewClass(string sName, params int[] aChars)
    {
        // The class row and its link rows go in one Execute call, and the class row comes first so
        // the links can refer to it. Each link is written as not obsolete, not mandatory,
        // MULTIPLE_LOV 1 and no inherit. This is why an untouched link later reads "0/1/0".
        int iId = NextId("CUSTOM_CLASS_MSTR", "CLASS_ID");
        oDb.Execute(new[] { $"INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME, INHERIT_ON_REVISE) VALUES ({iId}, N'{sName} {sTag}', 0)" }
            .Concat(aChars.Select(c => $"INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID,CHAR_ID,IS_OBSOLETE,IS_MANDATORY,MULTIPLE_LOV,INHERIT_ON_REVISE) VALUES ({iId},{c},0,0,1,0)")).ToArray());
        return iId;
    }

    /// <summary>A characteristic as the master creates it (CREATE_CUSTOM_CHAR, frmNewCustomChar's call): Text of 20, LOV list.</summary>
    int NewChar(string sName, int iDataType = 1, int iSize = 20, int iLovType = 1)
    {
        // The characteristic is created through the database procedure rather than by direct
        // inserts. Its id is then looked up by its tagged name, and Rows[0] throws if the
        // procedure made no row.
        oDb.Execute($"CREATE_CUSTOM_CHAR  N'{sName} {sTag}',{iDataType},{iSize},0,0,{iLovType}, N''");
        return (int)oDb.Query($"SELECT CHAR_ID FROM CUSTOM_CHAR_MSTR WHERE CHAR_NAME = N'{sName} {sTag}'").Rows[0][0];
    }

    int NewLov(int iClass, int iChar, string sValue)
    {
        // The id is placed 1000 above the current maximum; for example, a largest LOV_ID of 200
        // gives 1201. Ids made this way still increase in call order, so a test that calls NewLov
        // for Red, then Green, then Blue gets iRed < iGreen < iBlue.
        int iId = NextId("CUSTOM_LOV_MSTR", "LOV_ID") + 1000;
        // The description is always the value plus " desc", and the display text is the value
        // itself. The import test relies on this: its row "S235 / S235 desc" matches the seeded
        // S235 exactly and is refused as already existing.
        oDb.Execute($"INSERT INTO CUSTOM_LOV_MSTR (LOV_ID,CLASS_ID,CHAR_ID,LOV_VALUE,LOV_DESCRIPTION,LOV_DISPLAY) VALUES ({iId},{iClass},{iChar},N'{sValue}',N'{sValue} desc',N'{sValue}')");
        return iId;
    }

    int NewOrder()
    {
        // A project row with a fixed GENO_KEY of 51. Its ORDER_NO "PRJ-" plus the tag is what the
        // LOV form shows in txtOrderID after the project is picked.
        int iId = NextId("ORDER_MASTER", "ORDER_ID");
        oDb.Execute($"INSERT INTO ORDER_MASTER (ORDER_ID, GENO_KEY, ORDER_NO) VALUES ({iId}, 51, N'PRJ-{sTag}')");
        return iId;
    }

    /// <summary>A document on a genealogy node of its own (under Documents\ENG), with the class assigned to that node
    /// (ASSIGN_CLASS_TO_OBJECTS, frmCustomObjectClassLink's call).</summary>
    int NewDocumentOfClass(int iClass)
    {
        // The new genealogy key is 60000 above the current maximum plus one; for example, a
        // largest key of 120 gives 60121.
        int iDoc = NextId("DOC_INFO", "IDOC_ID"), iNode = NextId("GENEALOGY", "GENO_KEY") + 60000;
        // The three statements run in order: the node under parent key 2, the document on that
        // node, and then the class assigned to the node. The GENEALOGY_STRING written here is the
        // path that the delink error grid later reports.
        oDb.Execute($"INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, GENEALOGY_STRING) VALUES ({iNode}, 2, 0, 1, N'T{sTag}', N'Documents\\ENG\\T{sTag}')",
            $"INSERT INTO DOC_INFO (IDOC_ID, GENO_KEY, DOC_NO, INT_REV_NO) VALUES ({iDoc}, {iNode}, N'DWG-{sTag}', 0)", $"ASSIGN_CLASS_TO_OBJECTS {iNode},0,{iClass}");
        return iDoc;
    }

    /// <summary>
    /// Returns the first column of the first row as text, or "" when the query returns no rows.
    /// </summary>
    string Value(string sSql) => oDb.Query(sSql).Rows.Cast<DataRow>().Select(r => r[0].ToString()).FirstOrDefault() ?? "";
    /// <summary>
    /// Columns are joined by "/" and rows by ",". For example, rows (5,0,1) and (6,1,0) give
    /// "5/0/1,6/1/0". A NULL column becomes an empty string, because DBNull converts to "".
    /// </summary>
    string Values(string sSql) => string.Join(",", oDb.Query(sSql).Rows.Cast<DataRow>().Select(r => string.Join("/", r.ItemArray)));

    /// <summary>A click on a tree list cell (a check box toggles through CellValueChanging/CellValueChanged).</summary>
    static void ClickCell(TreeList oTree, object oKey, string sField)
    {
        // The node is found by the tree's key field, so oKey must be the same value and type as
        // the KeyFieldName column holds.
        TreeListNode oNode = oTree.FindNodeByKeyID(oKey);
        Assert.NotNull(oNode);
        oTree.FocusedNode = oNode;
        // The non-public CellClicked is called through reflection with the node and with the first
        // column whose FieldName matches. The column lookup throws if no column has that field.
        typeof(TreeList).GetMethod("CellClicked", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(oTree, new object[] { oNode, oTree.Columns.Cast<DevExpress.XtraTreeList.Columns.TreeListColumn>().First(c => c.FieldName == sField) });
        // DoEvents lets the handlers and messages queued by the click run before the test reads
        // any state.
        Application.DoEvents();
    }

    static void Focus(TreeList oTree, string sField, object oValue)
    {
        // FindNodeByFieldValue returns the first node whose field equals oValue. If there is none,
        // FocusedNode is null and the assertion fails.
        oTree.FocusedNode = oTree.FindNodeByFieldValue(sField, oValue);
        Assert.NotNull(oTree.FocusedNode);
        Application.DoEvents();
    }

    // data row handles are 0..n-1 (RowCount counts the shown rows: group rows too, not those in collapsed groups)
    static int Row(GridView oView, string sKey, object oKey) => Enumerable.Range(0, int.MaxValue).TakeWhile(h => oView.GetDataRow(h) != null).First(h => oView.GetDataRow(h)[sKey].Equals(oKey));

    /// <summary>A click on the check box of a grid row whose sKey column holds oKey.</summary>
    static void ClickGridCheck(GridView oView, string sKey, object oKey, string sField)
    {
        // The row is focused first, so the edit starts on that row.
        oView.FocusedRowHandle = Row(oView, sKey, oKey);
        // The private oShown list is read through reflection. The column index passed to StartEdit
        // is the position of the field in that list, not in Columns; FindIndex gives -1 when the
        // field is not in the list.
        var lShown = (List<GridColumn>)typeof(ColumnView).GetField("oShown", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oView);
        typeof(ColumnView).GetMethod("StartEdit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oView, new object[] { lShown.FindIndex(c => c.FieldName == sField) });
        Application.DoEvents();
    }

    /// <summary>
    /// Only the root nodes are read, and the values are sorted so that the assertions do not depend
    /// on the tree's display order.
    /// </summary>
    static List<string> LovValues(frmClassCharLov f) =>
        Ui.Field<TreeList>(f, "xtlLOV").Nodes.Cast<TreeListNode>().Select(n => n["LOV_VALUE"].ToString()).OrderBy(s => s).ToList();

    /// <summary>
    /// Fills the value and description boxes only; no button is clicked.
    /// </summary>
    static void Type(frmClassCharLov f, string sValue, string sDesc)
    {
        Ui.Field<TextBox>(f, "txtLOV").Text = sValue;
        Ui.Field<TextBox>(f, "txtDesc").Text = sDesc;
    }

    /// <summary>
    /// Answers the host windows that are not message boxes: the stubs' pick and error grids (Get_Order picks the row
    /// whose first cell is Pick; an error grid's rows go to Shown) and Mono's file dialogs (File is typed and confirmed).
    /// </summary>
    sealed class Host : IDisposable
    {
        /// <summary>
        /// One entry per pick or error grid answered. The rows are joined by ";" and the cells of a
        /// row by ",", so a grid with one row reads, for example, "Flow
        /// 1a2b3c,Documents\ENG\T1a2b3c,1".
        /// </summary>
        public readonly List<string> Shown = new List<string>();
        /// <summary>
        /// Pick is compared with the text of each row's first cell. File is typed into the file
        /// dialog; while File is null, file dialogs are left alone.
        /// </summary>
        public string Pick, File;
        /// <summary>
        /// This is a Windows Forms timer, so it ticks on the UI thread only while messages are
        /// being pumped, such as inside a modal dialog's loop or a DoEvents call. Every 50 ms it
        /// answers whatever dialog is then open.
        /// </summary>
        readonly Timer oTimer = new Timer { Interval = 50 };
        public Host()
        {
            oTimer.Tick += (s, e) =>
            {
                // The open forms are copied with ToList because answering a form closes it, which
                // changes Application.OpenForms during the loop. The "answered" tag keeps a dialog
                // that is still closing from being handled again on a later tick.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Tag as string != "answered").ToList())
                {
                    if (f.GetType().Name == "PickDialog")
                    {
                        f.Tag = "answered";
                        DataGridView oGrid = f.Controls.OfType<DataGridView>().First();
                        Shown.Add(string.Join(";", oGrid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(",", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)))));
                        // When no row matches Pick, the current cell is left as it is and the
                        // dialog is still confirmed with OK.
                        DataGridViewRow oRow = oGrid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells[0].Value?.ToString() == Pick);
                        if (oRow != null) oGrid.CurrentCell = oRow.Cells[0];
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (f.GetType().FullName.Contains("CommonDialog") && File != null)
                    {
                        f.Tag = "answered";
                        List<Control> lAll = All(f).ToList();
                        // The path goes into the first visible editable combo box, and then the
                        // first button whose text contains Open or Save is clicked. First throws
                        // if the dialog has neither.
                        lAll.OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = File;
                        lAll.OfType<Button>().First(b => b.Text.Contains("Open") || b.Text.Contains("Save")).PerformClick();
                    }
                }
            };
            oTimer.Start();
        }
        /// <summary>
        /// Yields each child and then all of that child's descendants, depth first.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        /// <summary>
        /// The timer is stopped on Dispose; a Host that is not disposed would keep answering
        /// dialogs in later tests.
        /// </summary>
        public void Dispose() { oTimer.Stop(); oTimer.Dispose(); }
    }
    #endregion

    [Fact]
    public void AddPicksAFreeClassAndLinksTheTickedCharacteristics_EditAndObsoleteChangeTheLink()
    {
        // Flow uses the defaults, while Head is created with data type 0, size 8 and LOV type 0.
        int iFlow = NewChar("Flow"), iHead = NewChar("Head", 0, 8, 0);
        // The class starts with no links, so Add has to link both characteristics itself.
        int iClass = NewClass("Pumps");
        frmClassCharLinkList oList = Ui.Show(new frmClassCharLinkList(ref oTools));
        using (Ui ui = new Ui())
        {
            List<string> lOffered = null;
            // Both dialog handlers are registered before btnAdd_Click, the call that leads into
            // frmCustomCharLink and then into frmClassCharacterlink.
            ui.OnDialog<frmCustomCharLink>(f =>
            {
                TreeList oClasses = Ui.Field<TreeList>(f, "xtlClass");
                Focus(oClasses, "CLASS_ID", iClass);
                Ui.Click(f, "xtlClass_Click");
                // The offered names are captured before OK, while the characteristics tree still
                // holds them.
                lOffered = Ui.Field<TreeList>(f, "xtlChDetails").Nodes.Cast<TreeListNode>().Select(n => n["CHAR_NAME"].ToString()).ToList();
                Ui.Click(f, "bok_Click");
            });
            ui.OnDialog<frmClassCharacterlink>(f =>
            {
                TreeList oChars = Ui.Field<TreeList>(f, "xtlChDetails");
                // Flow and Head are both ticked, and Head is also made mandatory.
                ClickCell(oChars, iFlow, "IS_SELECTED");
                ClickCell(oChars, iHead, "IS_SELECTED");
                ClickCell(oChars, iHead, "IS_MANDATORY");
                Ui.Click(f, "bok_Click");
            });
            Ui.Click(oList, "btnAdd_Click");
            // the characteristics list of frmCustomCharLink is filled (LoadCharDetails) and merged with the class's links
            Assert.Contains($"Flow {sTag}", lOffered);
            Assert.Equal(new[] { "M_571" }, ui.Messages);
        }
        // Each row reads CHAR_ID/IS_MANDATORY/MULTIPLE_LOV/IS_OBSOLETE. Flow is not mandatory and
        // has multiple LOV; Head is mandatory and has MULTIPLE_LOV 0. Neither is obsolete.
        Assert.Equal($"{iFlow}/0/1/0,{iHead}/1/0/0", Values($"SELECT CHAR_ID, IS_MANDATORY, MULTIPLE_LOV, IS_OBSOLETE FROM CUSTOM_CLASS_CHAR_MSTR WHERE CLASS_ID = {iClass} ORDER BY CHAR_ID"));

        // the list reloaded; Edit on the class: Head no longer mandatory, inherit on revise for Flow
        GridView oView = Ui.Field<GridView>(oList, "gvClasses");
        // A row is focused before Edit is clicked.
        oView.FocusedRowHandle = Row(oView, "CHAR_ID", iHead);
        using (Ui ui = new Ui())
        {
            ui.OnDialog<frmClassCharacterlink>(f =>
            {
                TreeList oChars = Ui.Field<TreeList>(f, "xtlChDetails");
                // A second click on Head's IS_MANDATORY clears it, and one click on Flow's
                // INHERIT_ON_REVISE sets it. That gives the 0/1 and 0/0 pairs asserted below.
                ClickCell(oChars, iHead, "IS_MANDATORY");
                ClickCell(oChars, iFlow, "INHERIT_ON_REVISE");
                Ui.Click(f, "bok_Click");
            });
            Ui.Click(oList, "btnEdit_Click");
        }
        Assert.Equal($"{iFlow}/0/1,{iHead}/0/0", Values($"SELECT CHAR_ID, IS_MANDATORY, INHERIT_ON_REVISE FROM CUSTOM_CLASS_CHAR_MSTR WHERE CLASS_ID = {iClass} ORDER BY CHAR_ID"));

        // Obsolete on the Head row, confirmed
        oView.FocusedRowHandle = Row(oView, "CHAR_ID", iHead);
        // The Yes answer is given to the message box that Obsolete raises.
        using (Ui ui = new Ui { Answer = DialogResult.Yes })
            Ui.Click(oList, "btnObsolete_Click");
        Assert.Equal($"{iFlow}/0,{iHead}/1", Values($"SELECT CHAR_ID, IS_OBSOLETE FROM CUSTOM_CLASS_CHAR_MSTR WHERE CLASS_ID = {iClass} ORDER BY CHAR_ID"));
        // The grid row shows the new status, and the focus is still on Head's row.
        Assert.Equal("Obsolete", oView.GetDataRow(oView.FocusedRowHandle)["STATUS"]);
        oList.Close();
    }

    [Fact]
    public void ClassPicker_UpdateLinksTheTickedCharacteristics_ASecondUpdateOnlyWhatWasTickedSince()
    {
        int iFlow = NewChar("Flow"), iHead = NewChar("Head", 0, 8, 0);
        int iClass = NewClass("Pumps");
        // frmCustomCharLink is opened on its own here, without the list form in front of it.
        frmCustomCharLink f = Ui.Show(new frmCustomCharLink(ref oTools));
        using (Ui ui = new Ui())
        {
            Focus(Ui.Field<TreeList>(f, "xtlClass"), "CLASS_ID", iClass);
            Ui.Click(f, "xtlClass_Click");
            TreeList oChars = Ui.Field<TreeList>(f, "xtlChDetails");
            // Flow is ticked and saved, then Head is ticked and saved. Both links end up present,
            // and each Update gives one message.
            ClickCell(oChars, iFlow, "IS_SELECTED");
            Ui.Click(f, "btnUpdate_Click");
            ClickCell(oChars, iHead, "IS_SELECTED");
            Ui.Click(f, "btnUpdate_Click");
            Assert.Equal(new[] { "M_571", "M_571" }, ui.Messages);
        }
        Assert.Equal($"{iFlow},{iHead}", Values($"SELECT CHAR_ID FROM CUSTOM_CLASS_CHAR_MSTR WHERE CLASS_ID = {iClass} ORDER BY CHAR_ID"));
        f.Close();
    }

    [Fact]
    public void Delink_RefusedWhileAnObjectHoldsAValue_ElseTheLinkLovsAndOldValuesGo()
    {
        int iFlow = NewChar("Flow"), iSize = NewChar("Size");
        int iClass = NewClass("Valves", iFlow, iSize);
        int iDoc = NewDocumentOfClass(iClass);
        // This LOV belongs to Size and is referred to below only by the old revision's LOV row.
        int iLov = NewLov(iClass, iSize, "DN50");
        // the current document holds a Flow value; only its old revision holds a Size value
        oDb.Execute($"INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_{iFlow}) VALUES (0, {iDoc}, 1, N'High')",
            $"INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS_REV (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_{iSize}) VALUES (0, {iDoc}, 0, N'DN50')",
            $"INSERT INTO CUSTOM_OBJECT_CHAR_LOV_VALUES_REV (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_ID, LOV_ID) VALUES (0, {iDoc}, 0, {iSize}, {iLov})");

        using (Ui ui = new Ui { Answer = DialogResult.Yes })
        using (Host oHost = new Host())
        {
            // The dialog is opened for the class with 0 as its last argument; both the Yes answer
            // and the Host are active for the whole block.
            frmClassCharacterlink f = Ui.Show(new frmClassCharacterlink(ref oTools, iClass, "Valves", 0));
            // Clicking IS_SELECTED on an already linked characteristic unticks it, which asks for
            // the link to be removed.
            ClickCell(Ui.Field<TreeList>(f, "xtlChDetails"), iFlow, "IS_SELECTED");
            Ui.Click(f, "bok_Click");
            // the error grid lists where the value is held (CHAR_ID and OBJECT_TYPE dropped); nothing written, the dialog stays
            Assert.Equal($"Flow {sTag},Documents\\ENG\\T{sTag},1", oHost.Shown.Single());
            Assert.False(f.Bok);
            // Both links are still present after the refused OK.
            Assert.Equal(2, oDb.Query($"SELECT CHAR_ID FROM CUSTOM_CLASS_CHAR_MSTR WHERE CLASS_ID = {iClass}").Rows.Count);
            f.Close();

            f = Ui.Show(new frmClassCharacterlink(ref oTools, iClass, "Valves", 0));
            // Size's values exist only in the revision tables, and unlike Flow this removal goes
            // through.
            ClickCell(Ui.Field<TreeList>(f, "xtlChDetails"), iSize, "IS_SELECTED");
            Ui.Click(f, "bok_Click");
            Assert.True(f.Bok);
            Assert.Equal(new[] { "M_6842", "M_571" }, ui.Messages);   // the class is assigned: asked, then saved
        }
        Assert.Equal($"{iFlow}", Values($"SELECT CHAR_ID FROM CUSTOM_CLASS_CHAR_MSTR WHERE CLASS_ID = {iClass}"));
        Assert.Equal("0", Value($"SELECT COUNT(*) FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = {iClass}"));
        // CLEAR_CUSTOM_VALUES_CHAR: the class's objects keep nothing of Size, Flow's value stays
        Assert.Equal("/High", Values($"SELECT COALESCE(D.CHAR_{iSize}, ''), C.CHAR_{iFlow} FROM CUSTOM_OBJECT_CHAR_DETAILS_REV D, CUSTOM_OBJECT_CHAR_DETAILS C WHERE D.OBJECT_ID = {iDoc} AND C.OBJECT_ID = {iDoc}"));
        Assert.Equal("0", Value($"SELECT COUNT(*) FROM CUSTOM_OBJECT_CHAR_LOV_VALUES_REV WHERE OBJECT_ID = {iDoc}"));
    }

    [Fact]
    public void LovFromTheLinks_AddModifyDeleteClear_WithTheChecksOfEachAction()
    {
        int iColour = NewChar("Colour");
        int iClass = NewClass("Paints", iColour);
        frmClassCharacterlink oLink = Ui.Show(new frmClassCharacterlink(ref oTools, iClass, "Paints", 0));
        Focus(Ui.Field<TreeList>(oLink, "xtlChDetails"), "CHAR_ID", iColour);
        // button1_Click opens frmClassCharLov without blocking, so the form is fetched from
        // OpenForms, and Single requires that exactly one is open.
        Ui.Click(oLink, "button1_Click");
        frmClassCharLov f = Application.OpenForms.OfType<frmClassCharLov>().Single();
        // The counter is read before any Add, because the form's two saved values take the ids
        // iNext and iNext + 1, as asserted below.
        int iNext = Convert.ToInt32(Value("SELECT NEXT_CUSTOM_LOV_ID FROM COUNTERS_MASTER"));
        using (Ui ui = new Ui { Answer = DialogResult.Yes })
        {
            Type(f, "", "Red colour");
            Ui.Click(f, "btnAdd_Click");                       // no value: M_928, nothing written
            Type(f, "Red", "Red colour");
            Ui.Click(f, "btnAdd_Click");
            Type(f, "Blue", "Blue colour");
            Ui.Click(f, "btnAdd_Click");
            Type(f, "Red", "Red colour");
            Ui.Click(f, "btnAdd_Click");                       // the same value and description again: refused
            // There is one message per Add, in the order of the clicks: refused, saved, saved,
            // refused.
            Assert.Equal(new[] { "M_928", "M_1942", "M_1942", "Selected LOV Value and Description is already existing." }, ui.Messages);
            Assert.Equal($"{iNext}/Red/Red colour/Red,{iNext + 1}/Blue/Blue colour/Blue",
                Values($"SELECT LOV_ID, LOV_VALUE, LOV_DESCRIPTION, LOV_DISPLAY FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = {iClass} ORDER BY LOV_ID"));
            Assert.Equal(new[] { "Blue", "Red" }, LovValues(f));

            // modify Red into Crimson; then, once an object has picked it, a change is refused
            ui.Messages.Clear();
            Focus(Ui.Field<TreeList>(f, "xtlLOV"), "LOV_ID", iNext);
            Assert.Equal("Red", Ui.Field<TextBox>(f, "txtLOV").Text);
            Type(f, "Crimson", "Crimson red");
            Ui.Click(f, "btnUpdate_Click");
            // An object's pick of Red is written straight into the table, so the form's next check
            // for Red finds it.
            oDb.Execute($"INSERT INTO CUSTOM_OBJECT_CHAR_LOV_VALUES (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_ID, LOV_ID) VALUES (0, 1, 0, {iColour}, {iNext})");
            // The focus moves to Blue and back, so that Red's row is focused again after the
            // object link exists.
            Focus(Ui.Field<TreeList>(f, "xtlLOV"), "LOV_ID", iNext + 1);
            Focus(Ui.Field<TreeList>(f, "xtlLOV"), "LOV_ID", iNext);
            Type(f, "Black", "Black");
            Ui.Click(f, "btnUpdate_Click");
            Assert.Equal(new[] { "M_1944", "This LOV is already assigned to an Object, So you cannot modify." }, ui.Messages);
            // Red keeps the values from the allowed update; the refused "Black" was never written.
            Assert.Equal("Crimson/Crimson red", Values($"SELECT LOV_VALUE, LOV_DESCRIPTION FROM CUSTOM_LOV_MSTR WHERE LOV_ID = {iNext}"));

            // delete Blue (confirmed); Clear empties the entry fields
            Focus(Ui.Field<TreeList>(f, "xtlLOV"), "LOV_ID", iNext + 1);
            Ui.Click(f, "btnDelete_Click");
            Ui.Click(f, "btnClear_Click");
        }
        Assert.Equal("Crimson", Values($"SELECT LOV_VALUE FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = {iClass}"));
        Assert.Equal(new[] { "Crimson" }, LovValues(f));
        // Both boxes are empty only if the concatenation is the empty string.
        Assert.Equal("", Ui.Field<TextBox>(f, "txtLOV").Text + Ui.Field<TextBox>(f, "txtDesc").Text);
        f.Close();
        oLink.Close();
    }

    [Fact]
    public void ProjectSubset_ImportedThroughSelectLovs_ReadBackDelinkedAndCheckedForDuplicates()
    {
        int iColour = NewChar("Colour");
        int iClass = NewClass("Coatings", iColour);
        int iRed = NewLov(iClass, iColour, "Red"), iGreen = NewLov(iClass, iColour, "Green"), iBlue = NewLov(iClass, iColour, "Blue");
        int iOrder = NewOrder();
        // The form is opened directly with class, characteristic and names; its data type "1" and
        // width 20 are set after construction through the initializer.
        frmClassCharLov f = Ui.Show(new frmClassCharLov(1, ref oTools, iClass, iColour, "Coatings", "Colour") { sDataType = "1", iWidth = 20 });
        Assert.Equal(new[] { "Blue", "Green", "Red" }, LovValues(f));
        using (Ui ui = new Ui { Answer = DialogResult.Yes })
        using (Host oHost = new Host { Pick = iOrder.ToString() })
        {
            Ui.Click(f, "btnOrderNo_Click");                   // Get_Order: the project has no values of its own yet
            Assert.Equal($"PRJ-{sTag}", Ui.Field<TextBox>(f, "txtOrderID").Text);
            Assert.Empty(LovValues(f));
            ui.OnDialog<frmSelectLOVs>(d =>
            {
                Ui.Click(d, "btnSelect_Click");                // nothing ticked: refused, the dialog stays
                GridView oView = Ui.Field<GridView>(d, "gridView1");
                // Red and Blue are ticked in the CHK column, and Green is left out of the subset.
                ClickGridCheck(oView, "LOV_ID", iRed, "CHK");
                ClickGridCheck(oView, "LOV_ID", iBlue, "CHK");
                Ui.Click(d, "btnSelect_Click");
            });
            Ui.Click(f, "btnImport_Click");
            // The LOV ids increase in creation order, so Red's id sorts before Blue's.
            Assert.Equal($"{iRed},{iBlue}", Values($"SELECT LOV_ID FROM CUSTOM_PROJECT_LOV WHERE ORDER_ID = {iOrder} ORDER BY LOV_ID"));
            Assert.Equal(new[] { "Blue", "Red" }, LovValues(f));

            // read back: without the project all values show, with it again only its subset
            Ui.Click(f, "btnOrderRemove_Click");
            Assert.Equal(3, LovValues(f).Count);
            Ui.Click(f, "btnOrderNo_Click");
            Assert.Equal(new[] { "Blue", "Red" }, LovValues(f));

            // in a project a value may not come twice (CheckLovDuplicate on the Native connection); a new one is fine
            Focus(Ui.Field<TreeList>(f, "xtlLOV"), "LOV_ID", iBlue);
            // Renaming Blue to "Red" clashes with Red in the same project and is refused; renaming
            // it to "Cyan" is accepted.
            Type(f, "Red", "Blue desc");
            Ui.Click(f, "btnUpdate_Click");
            Focus(Ui.Field<TreeList>(f, "xtlLOV"), "LOV_ID", iBlue);
            Type(f, "Cyan", "Blue desc");
            Ui.Click(f, "btnUpdate_Click");
            // delink Red from the project
            Focus(Ui.Field<TreeList>(f, "xtlLOV"), "LOV_ID", iRed);
            Ui.Click(f, "btnDelink_Click");
            // The messages come in the order of the actions: the empty select, the import, the
            // refused rename, the accepted rename, and the last two from the delink.
            Assert.Equal(new[] { "Please select atleast one LOV.", "M_9304", " LOV Value already exists ", "M_1944", "M_9306", "M_9305" }, ui.Messages);
        }
        // Only Blue, now Cyan, is still linked to the project.
        Assert.Equal("Cyan", Values($"SELECT LOV_VALUE FROM CUSTOM_LOV_MSTR L JOIN CUSTOM_PROJECT_LOV P ON P.LOV_ID = L.LOV_ID WHERE P.ORDER_ID = {iOrder}"));
        Assert.Equal(new[] { "Cyan" }, LovValues(f));
        // The master still holds all three ids, so delinking removed only the project link and not
        // the value itself.
        Assert.Equal("3", Value($"SELECT COUNT(*) FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = {iClass} AND CHAR_ID = {iColour} AND LOV_ID IN ({iRed},{iGreen},{iBlue})"));
        f.Close();
    }

    [Fact]
    public void ExcelTemplateAndImport_TheBadRowComesBackInTheFileWithItsError()
    {
        // Grade is a text characteristic of width 5, so "S355JR", at six characters, does not fit.
        int iGrade = NewChar("Grade", 1, 5);
        int iClass = NewClass("Steels", iGrade);
        NewLov(iClass, iGrade, "S235");
        // Each run writes into a directory of its own under the temp path, named from the tag.
        string sDir = Path.Combine(Path.GetTempPath(), "customprops-tests", "i6-" + sTag);
        Directory.CreateDirectory(sDir);
        string sFile = Path.Combine(sDir, "grades.xlsx");
        frmClassCharLov f = Ui.Show(new frmClassCharLov(1, ref oTools, iClass, iGrade, "Steels", "Grade") { sDataType = "1", iWidth = 5 });
        var oExcel = new AppLink.ExcelInterface(ref oTools);
        List<string> lOpened = new List<string>();
        using (Ui ui = new Ui())
        using (Host oHost = new Host { File = sFile })
        {
            // The open-document dialog is recorded and closed instead of being used. The Host
            // answers the save dialog with sFile, so the template is written to that path.
            ui.OnDialog<WSecurity.frmOpenDocument>(d => { lOpened.Add(d.sFilePath); d.Close(); });
            Ui.Click(f, "LL_GenerateTemplate_LinkClicked", new LinkLabelLinkClickedEventArgs(null));
            DataSet oDs = null;
            // Reading the new template back gives only the two header columns, with no rows.
            Assert.Equal(1, oExcel.GetExcelDataToDataSetSSG(sFile, ref oDs));
            Assert.Equal("LOV Value*,LOV Description*", string.Join(",", oDs.Tables[0].Columns.Cast<DataColumn>().Select(c => c.ColumnName)));

            // the user fills the template: two good rows, one too wide for the width 5, one already in the list
            foreach (string[] aRow in new[] { new[] { "S275", "Structural" }, new[] { "S355JR", "Too wide" }, new[] { "S460", "High strength" }, new[] { "S235", "S235 desc" } })
                oDs.Tables[0].Rows.Add(aRow);
            // The filled table is written back over the template before the import reads it.
            Assert.Equal(1, oExcel.SaveDataToExcelUsingSSG(sFile, oDs.Tables[0]));
            ui.OnDialog<WSecurity.frmOpenDocument>(d => { lOpened.Add(d.sFilePath); d.Close(); });
            Ui.Click(f, "LL_ImportLOC_LinkClicked", new LinkLabelLinkClickedEventArgs(null));
            Assert.Equal(new[] { "Template generated successfully.", "Failed to import LOV for custom property 'Grade' to class 'Steels'.\nPlease refer the excel for the details" }, ui.Messages);
        }
        // Both the generate and the import calls offered to open the same file.
        Assert.Equal(new[] { sFile, sFile }, lOpened);
        // S275 and S460 were added, and S235 is still present only once.
        Assert.Equal("S235,S275,S460", Values($"SELECT LOV_VALUE FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = {iClass} ORDER BY LOV_VALUE"));
        Assert.Equal(new[] { "S235", "S275", "S460" }, LovValues(f));
        DataSet oBack = null;
        Assert.Equal(1, oExcel.GetExcelDataToDataSetSSG(sFile, ref oBack));
        // After the import the file holds only the refused rows, each with its error text added as
        // a third column, and the good rows are gone from it.
        Assert.Equal("S355JR/Too wide/M_1958,S235/S235 desc/Selected LOV Value and Description is already existing.",
            string.Join(",", oBack.Tables[0].Rows.Cast<DataRow>().Select(r => string.Join("/", r.ItemArray))));
        f.Close();
    }

    [Fact]
    public void ExcelImportIntoAProject_LinksAValueAlreadyInTheList_RowsThatDoNotParseComeBackWithTheirError()
    {
        // Count has data type 0 and width 5, and the form is given the data type "Number".
        int iCount = NewChar("Count", 0, 5);
        int iClass = NewClass("Counts", iCount);
        NewLov(iClass, iCount, "10");
        int iOrder = NewOrder();
        string sDir = Path.Combine(Path.GetTempPath(), "customprops-tests", "i19-" + sTag);
        Directory.CreateDirectory(sDir);
        string sFile = Path.Combine(sDir, "counts.xlsx");
        var oExcel = new AppLink.ExcelInterface(ref oTools);
        // The input file is built directly from a table with the template's headers, with no
        // template generated first.
        DataTable oDt = new DataTable("LOV_Details");
        oDt.Columns.Add("LOV Value*");
        oDt.Columns.Add("LOV Description*");
        // "10" is already in the list, "(12)" and "1e5" do not parse as plain numbers, and "20" is
        // new.
        foreach (string[] aRow in new[] { new[] { "10", "10 desc" }, new[] { "(12)", "Twelve" }, new[] { "1e5", "Many" }, new[] { "20", "Twenty" } })
            oDt.Rows.Add(aRow);
        Assert.Equal(1, oExcel.SaveDataToExcelUsingSSG(sFile, oDt));
        frmClassCharLov f = Ui.Show(new frmClassCharLov(1, ref oTools, iClass, iCount, "Counts", "Count") { sDataType = "Number", iWidth = 5 });
        using (Ui ui = new Ui())
        using (Host oHost = new Host { Pick = iOrder.ToString(), File = sFile })
        {
            Ui.Click(f, "btnOrderNo_Click");
            // The open-document dialog is only closed; the Host answers the pick with the order
            // and the file dialog with sFile.
            ui.OnDialog<WSecurity.frmOpenDocument>(d => d.Close());
            Ui.Click(f, "LL_ImportLOC_LinkClicked", new LinkLabelLinkClickedEventArgs(null));
            Assert.Equal(new[] { "Failed to import LOV for custom property 'Count' to class 'Counts'.\nPlease refer the excel for the details" }, ui.Messages);
        }
        // Only "20" was added to the master, and "10" kept its single row.
        Assert.Equal("10,20", Values($"SELECT LOV_VALUE FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = {iClass} ORDER BY LOV_VALUE"));
        // The existing "10" was linked to the project along with the new "20".
        Assert.Equal("10,20", Values($"SELECT L.LOV_VALUE FROM CUSTOM_LOV_MSTR L JOIN CUSTOM_PROJECT_LOV P ON P.LOV_ID = L.LOV_ID WHERE P.ORDER_ID = {iOrder} ORDER BY L.LOV_VALUE"));
        DataSet oBack = null;
        Assert.Equal(1, oExcel.GetExcelDataToDataSetSSG(sFile, ref oBack));
        // "1e5" carries the message of .NET's FormatException from the numeric parse.
        Assert.Equal(new[] { "(12)/Twelve/M_1962", "1e5/Many/Input string was not in a correct format." },
            oBack.Tables[0].Rows.Cast<DataRow>().Select(r => string.Join("/", r.ItemArray)));
        f.Close();
    }

    [Fact]
    public void PickerListsSelectsAndReturnsValues_OfAProjectOrFolderWhenAsked_NewAddsOne()
    {
        int iColour = NewChar("Colour");
        int iClass = NewClass("Cables", iColour);
        int iRed = NewLov(iClass, iColour, "Red"), iGreen = NewLov(iClass, iColour, "Green"), iBlue = NewLov(iClass, iColour, "Blue");
        frmSearchLOV f = Ui.Show(new frmSearchLOV(ref oTools, iClass, iColour));
        GridView oView = Ui.Field<GridView>(f, "gvLOVSelect");
        // RowCount counts the rows shown in the grid: here the three values of the class.
        Assert.Equal(3, oView.RowCount);
        // Red and Blue are ticked before New is used, and the assertions after the reload check
        // that those ticks survive it.
        ClickGridCheck(oView, "LOV_ID", iRed, "SELECTED");
        ClickGridCheck(oView, "LOV_ID", iBlue, "SELECTED");
        // New: frmClassCharLov for the same class and characteristic; the list reloads with the new value, ticks kept
        using (Ui ui = new Ui())
        {
            ui.OnDialog<frmClassCharLov>(d =>
            {
                Type(d, "White", "White");
                Ui.Click(d, "btnAdd_Click");
                d.Close();
            });
            Ui.Click(f, "tbsNew_Click");
            Assert.Equal(new[] { "M_1942" }, ui.Messages);
        }
        // After the reload the grid shows four rows: the three values plus White.
        Assert.Equal(4, oView.RowCount);
        Ui.Click(f, "tslSelect_Click");
        Assert.Equal(DialogResult.OK, f.DialogResult);
        // The values are in "Blue,Red" order even though Red's id is lower, so this order is not
        // id order. sLOVIDs follows the same row order.
        Assert.Equal("Blue,Red", f.sLOVvalues);
        Assert.Equal($"{iBlue},{iRed}", f.sLOVIDs);
        Assert.Equal(new[] { iBlue, iRed }, f.coDs.Tables[0].Rows.Cast<DataRow>().Select(r => (int)r["LOV_ID"]));
        f.Close();

        // a project with a subset sees only it; a personal folder of documents with values of its own sees those
        int iOrder = NewOrder(), iFolder = NextId("PERSONAL_FOLDER", "FOLDER_ID");
        // Green goes into the project's subset and Blue into the folder's list, so each picker
        // below must show a different single value.
        oDb.Execute($"INSERT INTO CUSTOM_PROJECT_LOV (LOV_ID, ORDER_ID) VALUES ({iGreen}, {iOrder})",
            $"INSERT INTO PERSONAL_FOLDER (FOLDER_ID, OBJECT_TYPE, OBJECT_SUB_TYPE) VALUES ({iFolder}, 0, 0)",
            $"INSERT INTO PERSONAL_FOLDER_CUSTOM_CHAR_LOV (LOV_ID, FOLDER_ID) VALUES ({iBlue}, {iFolder})");
        // The first picker is given the project; the second, built with extra constructor
        // arguments, is given the folder.
        foreach (frmSearchLOV oPicker in new[] { new frmSearchLOV(ref oTools, iClass, iColour) { iOrderID = iOrder },
                                                 new frmSearchLOV(ref oTools, iClass, iColour, 0, 1, 0, null, false) { Folder_ID = iFolder } })
        {
            Ui.Show(oPicker);
            // The expected value is chosen from iOrderID: the project picker expects Green and the
            // folder picker expects Blue.
            Assert.Equal(oPicker.iOrderID > 0 ? "Green" : "Blue", string.Join(",", Ui.Field<DataSet>(oPicker, "oDs").Tables[0].Rows.Cast<DataRow>().Select(r => r["LOV_VALUE"])));
            oPicker.Close();
        }
    }
}
