// Tests of the jobs on classes on object kinds (frmObjectGenelogy's list, Add / Properties through
// frmCustomObjectClassLink saved by ASSIGN_CLASS_TO_OBJECTS, ADD_OBJECT_CLASS and DELETE_CLASS_FROM_OBJECTS, Remove)
// and the workflow stages of a class's characteristics (frmWorkFlowClassLink, CUSTOM_CLASS_WORKFLOW_LINK), with the
// rules they rest on: a class whose characteristics hold values on the node's objects stays (Custom.CheckClassCanbeDelinked,
// SP_VALIDATE_CLASS_GENO_CAN_DELINK), the forms' messages for harmless mistakes. Each test makes its own document node,
// classes and characteristics (other jobs' forms create those).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CustomProperties;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

/// <summary>
/// Shares the database fixture with the other classes in the collection and never runs alongside
/// them; each test seeds through Seed(n) with its own n, so rows never clash.
/// </summary>
[Collection("Database")]
public class ObjectClassTests
{
    readonly DatabaseFixture oDb;
    public ObjectClassTests(DatabaseFixture oDb) { this.oDb = oDb; }

    /// <summary>Document node k = 70000 + 100 n under ENG with document k; class k ('Tagging k': characteristics k+1 text,
    /// k+2 number) and class k+50 ('Checks k': k+3), their CHAR_ columns on the value tables. Returns k.</summary>
    int Seed(int n)
    {
        // Keys step by 100 per test. For n = 2, the node, document and class are 70200, the
        // characteristics 70201 to 70203, and the second class 70250, all below the next test's
        // 70300.
        int k = 70000 + 100 * n;
        // Values live in one column per characteristic, named CHAR_<id>, so the seed adds those
        // columns to the value table and its _REV table: INT for the number characteristic,
        // NVARCHAR(20) for the text ones.
        oDb.Execute(
            $"INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, LVL_CODE_DISP_STRING, GENEALOGY_STRING) VALUES ({k}, 2, 0, 1, N'N{k}', N'Node {k}', N'N{k} - Node {k}', N'Documents\\ENG\\N{k}')",
            $"INSERT INTO DOC_INFO (IDOC_ID, GENO_KEY, DOC_NO) VALUES ({k}, {k}, N'DOC-{k}')",
            $"INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, FIELD_SIZE, FIELD_NAME) VALUES ({k + 1}, N'Colour {k}', 1, 20, N'CHAR_{k + 1}'), ({k + 2}, N'Weight {k}', 0, 8, N'CHAR_{k + 2}'), ({k + 3}, N'Grade {k}', 1, 20, N'CHAR_{k + 3}')",
            $"INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, OBJECT_TYPE, FIELD_NAME) VALUES ({k + 1}, 0, N'CHAR_{k + 1}'), ({k + 2}, 0, N'CHAR_{k + 2}'), ({k + 3}, 0, N'CHAR_{k + 3}')",
            $"ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS ADD CHAR_{k + 1} NVARCHAR(20), ADD CHAR_{k + 2} INT, ADD CHAR_{k + 3} NVARCHAR(20)",
            $"ALTER TABLE CUSTOM_OBJECT_CHAR_DETAILS_REV ADD CHAR_{k + 1} NVARCHAR(20), ADD CHAR_{k + 2} INT, ADD CHAR_{k + 3} NVARCHAR(20)",
            $"INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES ({k}, N'Tagging {k}'), ({k + 50}, N'Checks {k}')",
            $"INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES ({k}, {k + 1}), ({k}, {k + 2}), ({k + 50}, {k + 3})");
        return k;
    }

    /// <summary>The classes linked to a node (or list row) of an object kind, as "class:is_modified" sorted.</summary>
    string Links(int iKey, int iObjType) => string.Join(",", oDb.Query(
        $"SELECT CLASS_ID, IS_MODIFIED FROM CUSTOM_OBJ_TYPE_CLASS_LINK WHERE OBJ_TYPE_ID = {iKey} AND OBJ_TYPE = {iObjType} ORDER BY CLASS_ID")
        .Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));

    static void Pick(object oForm, string sCombo, string sItem)
    {
        ComboBox oCombo = Ui.Field<ComboBox>(oForm, sCombo);
        // First throws when no item's text matches, failing the test before anything changes on
        // the form.
        oCombo.SelectedItem = oCombo.Items.Cast<object>().First(o => o.ToString() == sItem);
        // Lets the window messages raised by the new selection be handled before the caller acts
        // on the form.
        Application.DoEvents();
    }


    static int FocusRow(object oForm, string sView, string sField, object oValue)
    {
        GridView oView = Ui.Field<GridView>(oForm, sView);
        // Searches the column from handle 0; a miss gives a negative handle, which the assertion
        // turns into a readable failure.
        int iRow = oView.LocateByValue(0, oView.Columns.Cast<GridColumn>().First(c => c.FieldName == sField), oValue);
        Assert.True(iRow >= 0, sView + ": no row " + sField + " = " + oValue);
        oView.FocusedRowHandle = iRow;
        // Processes the focus change so the form's focused-row handlers have run before the caller
        // goes on.
        Application.DoEvents();
        return iRow;
    }

    /// <summary>Ticks (1) or unticks (0) a class in frmCustomObjectClassLink's grid as its check box does.</summary>
    static void Tick(object oForm, int iClassId, int iValue)
    {
        GridView oView = Ui.Field<GridView>(oForm, "gvClasses");
        int h = FocusRow(oForm, "gvClasses", "CLASS_ID", iClassId);
        GridColumn oCol = oView.Columns.Cast<GridColumn>().First(c => c.FieldName == "IS_SELECTED");
        // Calls the form's changing handler with the new value first and writes the cell
        // afterwards, the order a check box edit takes, so the handler sees the row before it
        // changes.
        Ui.Click(oForm, "gvClasses_CellValueChanging", new DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs(h, oCol, iValue));
        oView.SetRowCellValue(h, oCol, iValue);
    }

    /// <summary>Links classes to a node as frmCustomObjectClassLink's OK does (ASSIGN_CLASS_TO_OBJECTS).</summary>
    void Assign(int iKey, int iObjType, params int[] aClasses) =>
        oDb.Execute(aClasses.Select(c => $"ASSIGN_CLASS_TO_OBJECTS {iKey},{iObjType},{c}").ToArray());

    /// <summary>Answers the host's pick windows (oIShowObj.ShowMultipleHelpWindow, Get_WFTeam, Get_WfDesgin): a question
    /// with Confirm, a list with OK on its first row. Each window's title, message and rows go to Shown.</summary>
    sealed class Picks : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        /// <summary>
        /// The answer for windows that ask a question; a test can switch it between two OK clicks.
        /// </summary>
        public DialogResult Confirm = DialogResult.Yes;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it keeps firing while a modal pick
        /// window runs its own message loop.
        /// </summary>
        readonly Timer oTimer = new Timer { Interval = 50 };
        public Picks()
        {
            oTimer.Tick += (s, e) =>
            {
                // The Tag mark stops a window that has not closed yet from being recorded and
                // answered again on a later tick.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "PickDialog" && f.Tag == null).ToList())
                {
                    f.Tag = "answered";
                    // First throws if a pick window has no grid. Each entry joins the title, all
                    // label texts and the rows, with cells separated by commas and rows by
                    // semicolons.
                    DataGridView oGrid = f.Controls.OfType<DataGridView>().First();
                    Shown.Add(f.Text + "|" + string.Join("", f.Controls.OfType<Label>().Select(l => l.Text)) + "|" + string.Join(";",
                        oGrid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(",", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)))));
                    // Only question windows carry a btnYes button; list windows instead get their
                    // first row made current, so OK returns that row.
                    bool bQuestion = f.Controls.Find("btnYes", true).Length > 0;
                    if (!bQuestion && oGrid.RowCount > 0) oGrid.CurrentCell = oGrid.Rows[0].Cells[0];
                    // Setting DialogResult closes the modal window and returns that result to the
                    // code that opened it.
                    f.DialogResult = bQuestion ? Confirm : DialogResult.OK;
                }
            };
            oTimer.Start();
        }
        /// <summary>
        /// Stopping the timer ends the answering before later tests open windows of their own.
        /// </summary>
        public void Dispose() { oTimer.Stop(); oTimer.Dispose(); }
    }

    /// <summary>The master list's rows as "OBJECT|GENEALOGY_STRING|GENO_KEY".</summary>
    static List<string> ListRows(frmObjectGenelogy oForm)
    {
        // TakeWhile stops at the first handle with no data row, which marks the end of the list.
        GridView oView = Ui.Field<GridView>(oForm, "gvCustomPropObjLink");
        // data row handles are 0..n-1 (RowCount counts the shown rows: group rows too, not those in collapsed groups)
        return Enumerable.Range(0, int.MaxValue).Select(oView.GetDataRow).TakeWhile(r => r != null)
            .Select(r => r["OBJECT"] + "|" + r["GENEALOGY_STRING"] + "|" + r["GENO_KEY"]).ToList();
    }

    /// <summary>Opens frmObjectGenelogy, focuses the node's row and runs Properties: the dialog comes up on the node.</summary>
    frmObjectGenelogy Properties(Ui ui, int k, Action<frmCustomObjectClassLink> oAct)
    {
        Shared.Tools oTools = oDb.NewTools();
        frmObjectGenelogy oMaster = Ui.Show(new frmObjectGenelogy("", ref oTools));
        // The dialog opens on the focused row's node, so that row must be focused before
        // Properties is clicked.
        FocusRow(oMaster, "gvCustomPropObjLink", "GENO_KEY", k);
        // The action runs when the next dialog opens. The click below shows it modally, so the
        // action runs inside the click, and the master form is returned still open for the caller
        // to close.
        ui.OnDialog(oAct);
        Ui.Click(oMaster, "btnProperties_Click");
        return oMaster;
    }

    /// <summary>Adds a stage link row in frmWorkFlowClassLink as the user fills the new row: class, characteristic,
    /// workflow team (the Get_WFTeam pick window) and, when given, source and destination stage.</summary>
    static DataRow AddWorkflowRow(frmWorkFlowClassLink w, string sClass, string sChar, string sStage, string sDest)
    {
        // The form's own data set, whose first table feeds the link grid and is what OK checks.
        DataTable oDt = w.oDsWflink.Tables[0];
        DataRow r = oDt.NewRow();
        // The row is added before it is focused, because FocusDataRow only finds rows the grid
        // shows.
        oDt.Rows.Add(r);
        FocusDataRow(w, r);
        // Each cell is set and the matching editor handler then called, as a pick in the grid's
        // combo would do, so the form fills what depends on that column before the next one.
        r["CLASS_NAME"] = sClass;
        Ui.Click(w, "rpiCmboClass_SelectedIndexChanged");
        r["CHAR_NAME"] = sChar;
        Ui.Click(w, "rpiCboChar_SelectedIndexChanged");
        RepositoryItemButtonEdit oTeam = Ui.Field<RepositoryItemButtonEdit>(w, "ribWF");
        // The team button tagged 0 opens the Get_WFTeam pick window, which a running Picks answers
        // with its first row; without one, the modal window would hold the call.
        Ui.Click(w, "ribWF_ButtonClick", new ButtonPressedEventArgs(oTeam.Buttons.Cast<EditorButton>().First(b => Convert.ToInt32(b.Tag) == 0)));
        // A null stage leaves source and destination unset, the case the form refuses on OK.
        if (sStage != null)
        {
            r["STAGE_NAME"] = sStage;
            Ui.Click(w, "rpiCboStage_SelectedIndexChanged");
            r["DEST_STAGE_NAME"] = sDest;
            Ui.Click(w, "rpiCboDestStage_SelectedIndexChanged");
        }
        return r;
    }

    static int FocusDataRow(frmWorkFlowClassLink w, DataRow r)
    {
        // Lets the grid take in the newly added row before its handles are searched.
        Application.DoEvents();
        GridView v = Ui.Field<GridView>(w, "gcvWFclassLink");
        // Compares row references over the visible handles; First throws if the row is not shown.
        v.FocusedRowHandle = Enumerable.Range(0, v.RowCount).First(h => v.GetDataRow(h) == r);
        Application.DoEvents();
        return v.FocusedRowHandle;
    }

    /// <summary>
    /// Each link row lists CHAR_ID, WF_ID, WF_TEAM_ID, source, destination and IS_MANDATORY, with
    /// rows joined by semicolons; an empty string means no links.
    /// </summary>
    string WorkflowLinks(int iClassId) => string.Join(";", oDb.Query(
        $"SELECT CHAR_ID, WF_ID, WF_TEAM_ID, SOURCE_STAGE_ID, DESTINATION_STAGE_ID, IS_MANDATORY FROM CUSTOM_CLASS_WORKFLOW_LINK WHERE CLASS_ID = {iClassId} ORDER BY CHAR_ID")
        .Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));

    [Fact]
    public void List_ShowsLinkedNodesAndHidesUnlicensedKinds()
    {
        int k = Seed(1);
        // A root node with OBJECT 69. The class is linked to it under kind 69 and to node 2 under
        // kind 72, and the list must show the document and risk rows but no SNAG row.
        oDb.Execute($"INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION) VALUES ({k + 1}, NULL, 69, -1, N'Snags', N'Snags')");
        Assign(k, 0, k);
        Assign(k + 1, 69, k);
        Assign(2, 72, k);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmObjectGenelogy oMaster = Ui.Show(new frmObjectGenelogy("", ref oTools));
            List<string> lRows = ListRows(oMaster);
            Assert.Contains($"DOCUMENT|Documents\\ENG\\N{k}|{k}", lRows);
            Assert.Contains("RISK|Risk --> Fire --> Electrical|2", lRows);
            Assert.DoesNotContain(lRows, r => r.StartsWith("SNAG|"));
            // Leaving one link's kind out of the list raises no message.
            Assert.Empty(ui.Messages);
            oMaster.Close();
        }
    }

    [Fact]
    public void AddAndProperties_TickedClassesAreLinkedUntickedOnesRemoved()
    {
        int k = Seed(2);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmObjectGenelogy oMaster = Ui.Show(new frmObjectGenelogy("", ref oTools));
            ui.OnDialog<frmCustomObjectClassLink>(f =>
            {
                Pick(f, "cboObjectType", "Document");
                Ui.Focus(f, "xtlExplorer", "GENO_KEY", k);
                Tick(f, k, 1);
                Tick(f, k + 50, 1);
                Ui.Click(f, "btnOk_Click");
            });
            Ui.Click(oMaster, "btnAdd_Click");
            // In the expected text, the second value of each pair is the node key k, and both
            // ticked classes are linked to node k.
            Assert.Equal($"{k}:{k},{k + 50}:{k}", Links(k, 0));
            Assert.Contains($"DOCUMENT|Documents\\ENG\\N{k}|{k}", ListRows(oMaster));

            FocusRow(oMaster, "gvCustomPropObjLink", "GENO_KEY", k);
            // Properties reopens the dialog on node k with both classes ticked; unticking k+50
            // alone removes only its link.
            ui.OnDialog<frmCustomObjectClassLink>(f => { Tick(f, k + 50, 0); Ui.Click(f, "btnOk_Click"); });
            Ui.Click(oMaster, "btnProperties_Click");
            Assert.Equal($"{k}:{k}", Links(k, 0));
            // The Add OK and the Properties OK each show this text once, two in all.
            Assert.Equal(2, ui.Messages.Count(m => m == "The selected class(s) is linked/delinked to the object."));
            oMaster.Close();
        }
    }

    [Fact]
    public void Remove_RemovesTheNodesClassesButKeepsOnesWithValues()
    {
        int k = Seed(3);
        Assign(k, 0, k, k + 50);
        // A value in Colour, class k's characteristic, on document k marks class k as in use on
        // node k.
        oDb.Execute($"INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS (OBJECT_TYPE, OBJECT_ID, CHAR_{k + 1}) VALUES (0, {k}, N'Red')");
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui { Answer = DialogResult.Yes })
        {
            frmObjectGenelogy oMaster = Ui.Show(new frmObjectGenelogy("", ref oTools));
            FocusRow(oMaster, "gvCustomPropObjLink", "GENO_KEY", k);
            // With the question answered Yes, class k+50 is removed and class k stays; the last
            // message names the node with its kind.
            Ui.Click(oMaster, "btnRemove_Click");
            Assert.Equal($"{k}:{k}", Links(k, 0));
            Assert.Equal("M_570 Object 'Documents\\ENG\\N" + k + " [DOCUMENT]'." + Environment.NewLine
                + "Since class(s) are  in use , the genealogy cannot be removed.", ui.Messages.Last());

            // With the value gone, nothing holds class k, so the second Remove drops the last link
            // and the node leaves the list.
            oDb.Execute($"DELETE FROM CUSTOM_OBJECT_CHAR_DETAILS WHERE OBJECT_ID = {k}");
            FocusRow(oMaster, "gvCustomPropObjLink", "GENO_KEY", k);
            Ui.Click(oMaster, "btnRemove_Click");
            Assert.Equal("", Links(k, 0));
            Assert.DoesNotContain(ListRows(oMaster), r => r.EndsWith("|" + k));

            // A project node: the values are those of the projects (ORDER_MASTER).
            Assign(51, 5, k);
            // The characteristic is also linked to kind 5 and given a value on object 1 of that
            // kind, so class k, linked to node 51 under kind 5, is expected to count as in use.
            oDb.Execute($"INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, OBJECT_TYPE, FIELD_NAME) VALUES ({k + 1}, 5, N'CHAR_{k + 1}')",
                $"INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS (OBJECT_TYPE, OBJECT_ID, CHAR_{k + 1}) VALUES (5, 1, N'Blue')");
            oMaster.Close();
            // A fresh list is opened so its rows include node 51's new link.
            oMaster = Ui.Show(new frmObjectGenelogy("", ref oTools));
            FocusRow(oMaster, "gvCustomPropObjLink", "GENO_KEY", 51);
            Ui.Click(oMaster, "btnRemove_Click");
            Assert.Equal($"{k}:51", Links(51, 5));
            oMaster.Close();
        }
    }

    [Fact]
    public void WorkflowStages_LinksAreSavedWithTheClassAndRemovedFromTheDialog()
    {
        int k = Seed(4);
        Assign(k, 0, k);
        using (Ui ui = new Ui { Answer = DialogResult.Yes })
        using (Picks oPicks = new Picks())
        {
            // Inside the class dialog, the link label opens the stage dialog, where the row is
            // added and saved by OK; the class dialog's own OK then closes it.
            frmObjectGenelogy oMaster = Properties(ui, k, f =>
            {
                ui.OnDialog<frmWorkFlowClassLink>(w =>
                {
                    AddWorkflowRow(w, $"Tagging {k}", $"Colour {k}", "Checked", "Issued");
                    Ui.Click(w, "btnOK_Click");
                });
                Ui.Click(f, "LlbWfClassLink_LinkClicked", new LinkLabelLinkClickedEventArgs(new LinkLabel.Link()));
                Ui.Click(f, "btnOk_Click");
            });
            Assert.Contains("M_4488", ui.Messages);
            // The only pick window was the team list: it had no label text, and its first row, the
            // one chosen, starts with team 2, Drawing team.
            Assert.StartsWith("Select Workflow Team||2,Drawing team,2,Drawing approval", oPicks.Shown.Single());
            // The saved link as read back: characteristic k+1, team 2, the stage ids for Checked
            // and Issued, and IS_MANDATORY 1.
            Assert.Equal($"{k + 1},0,2,12,13,1", WorkflowLinks(k));

            FocusRow(oMaster, "gvCustomPropObjLink", "GENO_KEY", k);
            string sShown = "";
            ui.OnDialog<frmCustomObjectClassLink>(f =>
            {
                ui.OnDialog<frmWorkFlowClassLink>(w =>
                {
                    // Captures what the reopened dialog shows for the saved row before it is
                    // removed.
                    DataRow r = w.oDsWflink.Tables[0].Rows[0];
                    sShown = $"{r["CHAR_NAME"]}|{r["WF_TEAM_NAME"]}|{r["STAGE_NAME"]}|{r["DEST_STAGE_NAME"]}";
                    Ui.Field<GridView>(w, "gcvWFclassLink").SelectRow(FocusDataRow(w, r));
                    Ui.Click(w, "tsbRemove_Click");
                    Ui.Click(w, "tsbClose_Click");
                });
                Ui.Click(f, "LlbWfClassLink_LinkClicked", new LinkLabelLinkClickedEventArgs(new LinkLabel.Link()));
                // The class dialog is cancelled, yet the link is gone afterwards, so the stage
                // dialog's removal is written on its own.
                Ui.Click(f, "btnCancel_Click");
            });
            Ui.Click(oMaster, "btnProperties_Click");
            // The reopened dialog shows names, not ids, for the team and both stages.
            Assert.Equal($"Colour {k}|Drawing team|Checked|Issued", sShown);
            Assert.Equal("", WorkflowLinks(k));
            oMaster.Close();
        }
    }

    [Fact]
    public void Untick_ClassWhoseCharacteristicsHoldValuesIsKept_OnlyTheRemovedClassLosesItsMailMappings()
    {
        // Node k keeps class k (a value in Weight) and loses k+50; node k+1 the other way round. The classes come in
        // the same order on both, so on one of them the kept class is checked before the removed one.
        int k = Seed(5);
        // Node k+1 gets its own document. Weight holds 12 on document k and Grade holds 'A' on
        // document k+1, so each node has a value in a different class.
        oDb.Execute($"INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING) VALUES ({k + 1}, 2, 0, 1, N'M{k}', N'Node {k + 1}', N'Documents\\ENG\\M{k}')",
            $"INSERT INTO DOC_INFO (IDOC_ID, GENO_KEY, DOC_NO) VALUES ({k + 1}, {k + 1}, N'DOC-{k + 1}')",
            $"INSERT INTO CUSTOM_OBJECT_CHAR_DETAILS (OBJECT_TYPE, OBJECT_ID, CHAR_{k + 2}, CHAR_{k + 3}) VALUES (0, {k}, 12, NULL), (0, {k + 1}, NULL, N'A')");
        Assign(k, 0, k, k + 50);
        Assign(k + 1, 0, k, k + 50);
        // Lists, in name order, which of the three fields still have a mapping row.
        Func<string> Mappings = () => string.Join(",", oDb.Query($"SELECT FIELD_NAME FROM MAPPING_MASTER WHERE FIELD_NAME IN ('CHAR_{k + 1}', 'CHAR_{k + 2}', 'CHAR_{k + 3}') ORDER BY 1").Rows.Cast<DataRow>().Select(r => r[0]));
        string sMapAll = $"INSERT INTO MAPPING_MASTER (FIELD_NAME, TABLE_NAME) VALUES (N'CHAR_{k + 1}', N'CUSTOM_OBJECT_CHAR_DETAILS'), (N'CHAR_{k + 2}', N'CUSTOM_OBJECT_CHAR_DETAILS'), (N'CHAR_{k + 3}', N'CUSTOM_OBJECT_CHAR_DETAILS')";
        oDb.Execute(sMapAll);
        using (Ui ui = new Ui())
        using (Picks oPicks = new Picks { Confirm = DialogResult.No })
        {
            DialogResult eFirst = DialogResult.None;
            frmObjectGenelogy oMaster = Properties(ui, k, f =>
            {
                Tick(f, k, 0);
                Tick(f, k + 50, 0);
                Ui.Click(f, "btnOk_Click");
                // After the No, the dialog stays open, and its DialogResult is read to prove it.
                eFirst = f.DialogResult;
                // Switching to Yes before the second OK lets the save go ahead.
                oPicks.Confirm = DialogResult.Yes;
                Ui.Click(f, "btnOk_Click");
            });
            Assert.Equal(DialogResult.None, eFirst);
            // Each OK raised one question, whose grid row names Weight k, the characteristic that
            // holds a value.
            Assert.Equal(2, oPicks.Shown.Count);
            Assert.Equal($"CustomProperty|M_17672|False,Weight {k},1", oPicks.Shown[0]);
            // A single message reports the save and names only Tagging k as kept.
            Assert.Equal("The selected class(s) is linked/delinked to the object.Since values are already assigned to the characters, following class(s) cannot be removed from the object:Tagging " + k, ui.Messages.Single());
            Assert.Equal($"{k}:{k}", Links(k, 0));
            Assert.Equal($"CHAR_{k + 1},CHAR_{k + 2}", Mappings());      // only the removed class's field loses its mail mapping
            oMaster.Close();

            // Resets the mappings to all three fields; the two left are deleted first so the
            // insert adds no duplicates.
            oDb.Execute($"DELETE FROM MAPPING_MASTER WHERE FIELD_NAME IN ('CHAR_{k + 1}', 'CHAR_{k + 2}')", sMapAll);
            // On node k+1, Grade holds the value, so class k+50 stays and class k goes; Picks now
            // answers Yes.
            Properties(ui, k + 1, f => { Tick(f, k, 0); Tick(f, k + 50, 0); Ui.Click(f, "btnOk_Click"); }).Close();
            Assert.Equal($"{k + 50}:{k + 1}", Links(k + 1, 0));
            // Class k's two fields lose their mappings, and only Grade's field keeps one.
            Assert.Equal($"CHAR_{k + 3}", Mappings());
        }
    }

    [Fact]
    public void ListKind_ClassReachesTheLinkTableAndATakenLinkGivesM7044()
    {
        int k = Seed(6);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmCustomObjectClassLink f = Ui.Show(new frmCustomObjectClassLink("", ref oTools));
            // The Project Type kind picks from a list rather than the document tree, and the
            // checks below read its links under OBJ_TYPE 33.
            Pick(f, "cboObjectType", "Project Type");
            Ui.Focus(f, "xtlObjectType", "ID", 2);
            Tick(f, k, 1);
            Tick(f, k + 50, 1);
            // A link of class k+50 to row 2 is written behind the open dialog, so the dialog's OK
            // meets a link already taken.
            Assign(2, 33, k + 50);
            Ui.Click(f, "btnOk_Click");
            // OK answers with M_7044 alone, and only the link written behind the dialog exists:
            // class k was not added either.
            Assert.Equal(new[] { "M_7044" }, ui.Messages);
            Assert.Equal($"{k + 50}:2", Links(2, 33));

            Ui.Focus(f, "xtlObjectType", "ID", 1);
            // Focus moves off row 2 and back again before the classes are ticked anew.
            Ui.Focus(f, "xtlObjectType", "ID", 2);
            Tick(f, k, 1);
            Tick(f, k + 50, 0);
            Ui.Click(f, "btnOk_Click");
            Assert.Equal($"{k}:2", Links(2, 33));
            // This time the save goes through, and the dialog ends with OK.
            Assert.Equal(DialogResult.OK, f.DialogResult);
        }
    }

    [Fact]
    public void HarmlessMistakes_GiveTheFormsMessageAndWriteNothing()
    {
        int k = Seed(7);
        Assign(k, 0, k);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui { Answer = DialogResult.Yes })
        using (Picks oPicks = new Picks())
        {
            frmCustomObjectClassLink f = Ui.Show(new frmCustomObjectClassLink("", ref oTools));
            // OK with no kind or node chosen shows M_3281 and leaves the dialog open.
            Ui.Click(f, "btnOk_Click");
            Assert.Equal(new[] { "M_3281" }, ui.Messages);
            Assert.Equal(DialogResult.None, f.DialogResult);
            f.Close();

            string sErrors = "";
            DialogResult eAfterMissing = DialogResult.OK, eAfterTwice = DialogResult.OK;
            frmObjectGenelogy oMaster = Properties(ui, k, d =>
            {
                ui.OnDialog<frmWorkFlowClassLink>(w =>
                {
                    DataRow r = AddWorkflowRow(w, $"Tagging {k}", $"Weight {k}", null, null);
                    Ui.Click(w, "btnOK_Click");
                    // The refused OK writes its reason into the row's ERRORS column, and the
                    // dialog stays open.
                    sErrors = r["ERRORS"].ToString();
                    eAfterMissing = w.DialogResult;
                    FocusDataRow(w, r);
                    // Gives the first row a source stage, then adds a second row that repeats the
                    // same class, characteristic and source stage.
                    r["STAGE_NAME"] = "Prepared";
                    Ui.Click(w, "rpiCboStage_SelectedIndexChanged");
                    AddWorkflowRow(w, $"Tagging {k}", $"Weight {k}", "Prepared", "Any");
                    Ui.Click(w, "btnOK_Click");
                    // The second OK is refused too.
                    eAfterTwice = w.DialogResult;
                    // Cancel leaves the stage dialog without saving, which the empty link list
                    // confirms.
                    Ui.Click(w, "btnCancel_Click");
                });
                Ui.Click(d, "LlbWfClassLink_LinkClicked", new LinkLabelLinkClickedEventArgs(new LinkLabel.Link()));
                Ui.Click(d, "btnOk_Click");
            });
            Assert.Equal(" Source stage and Destination stage are not defined;", sErrors);
            Assert.Equal(DialogResult.None, eAfterMissing);
            Assert.Equal(DialogResult.None, eAfterTwice);
            // The empty OK's M_3281 comes first and the class dialog's save text last.
            Assert.Equal(new[] { "M_3281", "M_7644", "M_3187", "The selected class(s) is linked/delinked to the object." }, ui.Messages);
            Assert.Equal("", WorkflowLinks(k));
            oMaster.Close();
        }
    }
}
