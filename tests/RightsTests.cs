// Tests of the rights jobs: rights on characteristics per class link (frmCustomCharSecurity, saved
// through ADD_CHARACTER_SEC_USER_GROUP / ADD_CHARACTER_SEC_USER) and rights on LOV values (frmCustomLovSecurity
// listing, frmCustomCharLOVSecurity editing, saved through ADD_LOV_SEC_USER_GROUP / ADD_LOV_SEC_USER), and the
// rule that GET_CUSTOM_CHAR_DETAILS honours them. Each test puts its own genealogy node, class, characteristics,
// class link and LOV values in place (the forms that create them are other jobs').
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CustomProperties;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

/// <summary>
/// Drives the characteristic-rights and LOV-rights forms through the Ui helper step by step, as a
/// user would, then checks the rows written to the rights tables and what GET_CUSTOM_CHAR_DETAILS
/// returns for each login. Each test seeds its own block of keys with Seed(n), so tests sharing the
/// fixture's database do not touch each other's rows, and the Database collection keeps them from
/// running at the same time. FocusRow, Pick, OpenCharRights and Ui.Focus reproduce the order of
/// choices the forms expect: object kind, then node, then characteristic, then value.
/// Dialog&lt;T&gt; runs steps inside an editor that another form opens.
/// </summary>
[Collection("Database")]
public class RightsTests
{
    /// <summary>
    /// The shared database fixture; every query, statement and Shared.Tools instance in these tests
    /// comes from it.
    /// </summary>
    readonly DatabaseFixture oDb;
    /// <summary>
    /// xUnit builds a new instance for each test, so this constructor and its cleanup of open forms
    /// run before every test.
    /// </summary>
    public RightsTests(DatabaseFixture oDb)
    {
        this.oDb = oDb;
        // a form left open by a failed test would be taken for this test's dialog
        foreach (Form oForm in Application.OpenForms.Cast<Form>().ToList()) oForm.Dispose();
    }

    /// <summary>A document genealogy node n00 (under ENG) with class n00 holding characteristics n01, n02,
    /// linked to the node as O_C_LINK_ID n00 (and through CUSTOM_GENEALOGY_AND_CLASS), LOV values n01-n03 on n01.</summary>
    void Seed(int n)
    {
        // All keys are offsets from n*100. For example, Seed(11) gives node, class and link 1100,
        // characteristics 1101 (LOV_TYPE 1) and 1102 (LOV_TYPE 0), and LOV ids 1101-1103, all on
        // characteristic 1101.
        int k = n * 100;
        // The statements are listed parents first: node and class, then characteristics, then the
        // class-characteristic pairs, the link and the LOV values that refer to them.
        oDb.Execute(
            $"INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, LVL_CODE_DISP_STRING, GENEALOGY_STRING) VALUES ({k}, 2, 0, 1, N'N{k}', N'Node {k}', N'N{k} - Node {k}', N'Documents\\ENG\\N{k}')",
            $"INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES ({k}, N'Class {k}')",
            $"INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, FIELD_SIZE, LOV_TYPE, FIELD_NAME) VALUES ({k + 1}, N'Size {k}', 1, 20, 1, N'CHAR_{k + 1}'), ({k + 2}, N'Scale {k}', 1, 20, 0, N'CHAR_{k + 2}')",
            $"INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES ({k}, {k + 1}), ({k}, {k + 2})",
            $"INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE, OBJ_TYPE_ID, CLASS_ID) VALUES ({k}, 0, {k}, {k})",
            $"INSERT INTO CUSTOM_LOV_MSTR (LOV_ID, CLASS_ID, CHAR_ID, LOV_VALUE, LOV_DESCRIPTION, LOV_DISPLAY) VALUES ({k + 1}, {k}, {k + 1}, N'A1', N'A1 sheet {k}', N'A1'), ({k + 2}, {k}, {k + 1}, N'A3', N'A3 sheet {k}', N'A3'), ({k + 3}, {k}, {k + 1}, N'A4', N'A4 sheet {k}', N'A4')");
    }

    /// <summary>
    /// Looks from row handle 0 for the first row whose column sField equals oValue and focuses it.
    /// LocateByValue returns a negative handle when nothing matches, hence the assert. DoEvents
    /// lets the form's focus handlers refill dependent lists before the next step.
    /// </summary>
    static void FocusRow(object oForm, string sView, string sField, object oValue)
    {
        GridView oView = Ui.Field<GridView>(oForm, sView);
        int iRow = oView.LocateByValue(0, oView.Columns[sField], oValue);
        Assert.True(iRow >= 0, sView + ": no row " + sField + " = " + oValue);
        oView.FocusedRowHandle = iRow;
        Application.DoEvents();
    }

    /// <summary>
    /// Selects the item whose text equals sItem. First throws when there is none, which fails the
    /// test. DoEvents lets the selection handler finish.
    /// </summary>
    static void Pick(object oForm, string sCombo, string sItem)
    {
        ComboBox oCombo = Ui.Field<ComboBox>(oForm, sCombo);
        oCombo.SelectedItem = oCombo.Items.Cast<object>().First(o => o.ToString() == sItem);
        Application.DoEvents();
    }

    /// <summary>
    /// Flattens a result set to text, with values joined by commas and rows by semicolons. For
    /// example, a group row reads "1100,1101,2,0,1,1", and an empty table reads "". Row order is
    /// the query's, so callers that expect several rows order by key.
    /// </summary>
    static string Rights(DataTable oDt) =>
        string.Join(";", oDt.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(v => v.ToString()))));

    /// <summary>Opens the characteristic rights form and walks to characteristic k+1 of node k on the tab given
    /// (0 groups, 1 users), as the user does: object kind, node, characteristic row.</summary>
    static frmCustomCharSecurity OpenCharRights(ref Shared.Tools oTools, int k, int iTab)
    {
        frmCustomCharSecurity f = Ui.Show(new frmCustomCharSecurity(ref oTools));
        // The user tab has its own combo, tree and grid, so every control name below depends on
        // iTab. The tab is selected before any choice so the choices land on that tab's controls.
        if (iTab == 1) { Ui.Field<TabControl>(f, "tabControl1").SelectedIndex = 1; Application.DoEvents(); }
        Pick(f, iTab == 0 ? "cboObjectType" : "cmbUserSec", "Document");
        Ui.Focus(f, iTab == 0 ? "xtlExplorer" : "xtlUserExplorer", "GENO_KEY", k);
        // Characteristic k+1 is the one the seed gives LOV values.
        FocusRow(f, iTab == 0 ? "gridView1" : "gridView2", "CHAR_ID", k + 1);
        return f;
    }

    /// <summary>
    /// Group rights of one class link, ordered by characteristic then group, in Rights text form.
    /// </summary>
    string GroupRights(int k) => Rights(oDb.Query($"SELECT O_C_LINK_ID, CHAR_ID, USER_GROUP_ID, CAN_ADD, CAN_MODIFY, CAN_VIEW FROM CUSTOM_CHAR_SEC_USER_GRP WHERE O_C_LINK_ID = {k} ORDER BY CHAR_ID, USER_GROUP_ID"));
    /// <summary>
    /// The same as GroupRights for the per-login table, ordered by login name.
    /// </summary>
    string UserRights(int k) => Rights(oDb.Query($"SELECT O_C_LINK_ID, CHAR_ID, LOGIN_NAME, CAN_ADD, CAN_MODIFY, CAN_VIEW FROM CUSTOM_CHAR_SEC_USER WHERE O_C_LINK_ID = {k} ORDER BY CHAR_ID, LOGIN_NAME"));

    [Fact]
    public void CharRights_GroupStagedTickedSaved_ShownOnReopen_IconsCached()
    {
        Seed(11);
        // Giving node 1100 level 11 and adding a LEVEL_MASTER row for object 0 at level 11 names
        // icon files 1101 and 1102, whose copies in the Cache folder are checked below.
        oDb.Execute("UPDATE GENEALOGY SET LEVEL_NUMBER = 11 WHERE GENO_KEY = 1100",
            "INSERT INTO LEVEL_MASTER (OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID) VALUES (0, 11, 1101, 1102)");
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmCustomCharSecurity f = OpenCharRights(ref oTools, 1100, 0);
            // the node kind's icons came through FileManager into the Cache folder
            Assert.True(System.IO.File.Exists(oTools.ApplicationPath + @"\Cache\1101") && System.IO.File.Exists(oTools.ApplicationPath + @"\Cache\1102"));
            Ui.Focus(f, "xtlGroups", "GROUP_CODE", 2);
            // Moves group code 2 into the selected list, staged with no rights ticked.
            Ui.Click(f, "btnRight_Click");
            // Writing the node value bypasses the check editor, so its handler is invoked by name
            // on the next line. CAN_ADD stays 0.
            Ui.Focus(f, "treeList1", "USER_GROUP_ID", 2)["CAN_MODIFY"] = 1;
            Ui.Click(f, "ricCanModifyG_CheckStateChanged");          // modify implies view
            Ui.Click(f, "cmdOk_Click");
            Assert.Equal(new[] { "M_1813" }, ui.Messages);
            // Link 1100, characteristic 1101, group 2: add 0, and modify 1 with view 1, the view
            // tick coming from the handler.
            Assert.Equal("1100,1101,2,0,1,1", GroupRights(1100));
            f.Close();

            f = OpenCharRights(ref oTools, 1100, 0);
            // Reopening reads the saved row back into the selected-groups tree, with group 2 shown
            // by its description.
            TreeListNode oNode = Ui.Focus(f, "treeList1", "USER_GROUP_ID", 2);
            Assert.Equal("Users 0 1 1", oNode["GROUP_DESC"] + " " + oNode["CAN_ADD"] + " " + oNode["CAN_MODIFY"] + " " + oNode["CAN_VIEW"]);
            f.Close();
        }
    }

    [Fact]
    public void CharRights_SaveAgainUpdatesTheRow_RemoveDeletesGroupAndUserRights()
    {
        Seed(12);
        Shared.Tools oTools = oDb.NewTools();
        // Every question gets No, so no save happens apart from the explicit clicks below.
        using (Ui ui = new Ui { Answer = DialogResult.No })
        {
            frmCustomCharSecurity f = OpenCharRights(ref oTools, 1200, 0);
            foreach (int iGroup in new[] { 1, 2 })
            {
                Ui.Focus(f, "xtlGroups", "GROUP_CODE", iGroup);
                Ui.Click(f, "btnRight_Click");
            }
            Ui.Focus(f, "treeList1", "USER_GROUP_ID", 1)["CAN_VIEW"] = 1;
            // The first save writes both groups: group 1 with view only, and group 2 staged with
            // nothing ticked.
            Ui.Click(f, "cmdOk_Click");
            Ui.Focus(f, "treeList1", "USER_GROUP_ID", 1)["CAN_ADD"] = 1;
            // The second save updates group 1's row rather than adding one, leaving one row per
            // group: group 1 with add 1 and view 1, and group 2 with 0,0,0.
            Ui.Click(f, "cmdOk_Click");
            Assert.Equal("1200,1201,1,1,0,1;1200,1201,2,0,0,0", GroupRights(1200));
            Ui.Focus(f, "treeList1", "USER_GROUP_ID", 2);
            // Removing a saved group deletes its row for this link at once and drops its node from
            // the tree.
            Ui.Click(f, "btnLeft_Click");
            Assert.Equal("1200,1201,1,1,0,1", GroupRights(1200));
            Assert.Null(Ui.Field<TreeList>(f, "treeList1").FindNodeByFieldValue("USER_GROUP_ID", 2));
            f.Close();

            f = OpenCharRights(ref oTools, 1200, 1);
            Ui.Focus(f, "xtlUsers", "LOGIN_NAME", "guest");
            // Adds the focused login to the user-rights tree; the login's row is written only on
            // save.
            Ui.Click(f, "button1_Click");
            Ui.Focus(f, "xtlUserRights", "LOGIN_NAME", "guest")["CAN_VIEW"] = 1;
            Ui.Click(f, "btnSave_Click");
            Assert.Equal("1200,1201,guest,0,0,1", UserRights(1200));
            Ui.Focus(f, "xtlUserRights", "LOGIN_NAME", "guest");
            // Remove on the user tab deletes the login's saved row straight away, with no further
            // save.
            Ui.Click(f, "btnRemoveUSec_Click");
            Assert.Equal("", UserRights(1200));
            // moving in a rights tree with unsaved ticks asks to save first (M_3556, answered No here)
            Assert.Equal(new[] { "M_1813", "M_1813", "M_4403" }, ui.Messages.Where(m => m != "M_3556"));
            f.Close();
        }
    }

    [Fact]
    public void CharRights_ViewRightDecidesWhatAnotherLoginGets_GuestMaySaveNothing()
    {
        Seed(13);
        Shared.Tools oTools = oDb.NewTools();
        // Runs the procedure for link 1300 and object 0 as sLogin, and returns the ids of the
        // characteristics that login is shown, in row order.
        Func<string, string> Visible = sLogin => string.Join(",", oDb.Query($"GET_CUSTOM_CHAR_DETAILS 1300,0, N'{sLogin}'", sLogin).Rows.Cast<DataRow>().Select(r => r["CHAR_ID"]));
        Assert.Equal("1301,1302", Visible("guest"));               // no right rows yet: nobody is restricted
        using (Ui ui = new Ui())
        {
            frmCustomCharSecurity f = OpenCharRights(ref oTools, 1300, 0);
            foreach (int iGroup in new[] { 1, 2 })
            {
                Ui.Focus(f, "xtlGroups", "GROUP_CODE", iGroup);
                Ui.Click(f, "btnRight_Click");
            }
            Ui.Focus(f, "treeList1", "USER_GROUP_ID", 1)["CAN_VIEW"] = 1;   // Administrators view, Users (guest) not
            Ui.Click(f, "cmdOk_Click");
            f.Close();
        }
        // Once a group row exists for 1301, guest's group, which has no view right, no longer sees
        // it. 1302 has no rights rows and stays visible to everyone.
        Assert.Equal("1302", Visible("guest"));
        Assert.Equal("1301,1302", Visible("admin"));

        // A Tools instance for the guest login, used to show that its save on the user tab is
        // refused.
        Shared.Tools oGuest = oDb.NewTools("guest");
        using (Ui ui = new Ui())
        {
            frmCustomCharSecurity f = OpenCharRights(ref oGuest, 1300, 1);
            Ui.Focus(f, "xtlUsers", "LOGIN_NAME", "guest");
            Ui.Click(f, "button1_Click");
            Ui.Focus(f, "xtlUserRights", "LOGIN_NAME", "guest")["CAN_VIEW"] = 1;
            Ui.Click(f, "btnSave_Click");
            // The refusal is the only message, and no per-login row is written.
            Assert.Single(ui.Messages);
            Assert.StartsWith("User 'guest' has no", ui.Messages[0]);
            Assert.Equal("", UserRights(1300));
            f.Close();
        }
        // the login's own view right wins over its groups'
        oDb.Execute("ADD_CHARACTER_SEC_USER 1300,1301, N'guest',0,0,1");
        Assert.Equal("1301,1302", Visible("guest"));
    }

    /// <summary>Runs act on the dialog of type T when it opens, posted to its message loop (a message box
    /// shown from inside the Ui timer's tick would not be answered), then closes it; Check rethrows a failure.</summary>
    sealed class Dialog<T> where T : Form
    {
        /// <summary>
        /// Holds an exception thrown by act on the dialog's message loop, where the test cannot
        /// catch it. Check rethrows it on the test thread, wrapped with the dialog's type name.
        /// </summary>
        Exception oFail;
        /// <summary>
        /// Set only when act ran to the end, so Check can also report a dialog that never opened.
        /// </summary>
        bool bRan;
        public Dialog(Ui ui, Action<T> act)
        {
            // BeginInvoke queues act to run once the dialog's own loop is pumping. The finally
            // block closes the dialog even when a step throws, so control returns to the code that
            // opened it.
            ui.OnDialog<T>(d => d.BeginInvoke((Action)(() =>
            {
                try { act(d); bRan = true; } catch (Exception ex) { oFail = ex; } finally { d.Close(); }
            })));
        }
        /// <summary>
        /// Call after the click that opens the dialog has returned, when act has either run or
        /// failed.
        /// </summary>
        public void Check() { if (oFail != null) throw new Exception("dialog " + typeof(T).Name + ": " + oFail.Message, oFail); Assert.True(bRan, typeof(T).Name + " did not open"); }
    }

    [Fact]
    public void LovRights_NewOpensEditor_StagedGroupIsSavedListedAndFound()
    {
        Seed(21);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmCustomLovSecurity f = Ui.Show(new frmCustomLovSecurity(ref oTools));
            // These steps run inside the editor that tsbNew opens: document node 2100,
            // characteristic 2101, value 2102 (A3), then group 2 staged with view ticked and
            // saved.
            var oDlg = new Dialog<frmCustomCharLOVSecurity>(ui, d =>
            {
                Pick(d, "cboObjectType", "Document");
                Ui.Focus(d, "xtlExplorer", "GENO_KEY", 2100);
                FocusRow(d, "gridView1", "CHAR_ID", 2101);
                Ui.Focus(d, "xtlListOFvalues", "LOV_ID", 2102);
                Ui.Focus(d, "xtlGroups", "GROUP_CODE", 2);
                Ui.Click(d, "btnRight_Click");
                Ui.Focus(d, "xtlLOVSeelectedgrp", "USER_GROUP_ID", 2)["CAN_VIEW"] = 1;
                Ui.Click(d, "btnSave_Click");
            });
            // Returns only after the editor, closed by Dialog, is gone.
            Ui.Click(f, "tsbNew_Click");
            oDlg.Check();
            Assert.Equal(new[] { "M_1812" }, ui.Messages);
            // One group row for value 2102: group 2 with view only.
            Assert.Equal("2102,2,0,0,1", Rights(oDb.Query("SELECT LOV_ID, USER_GROUP_ID, CAN_ADD, CAN_MODIFY, CAN_VIEW FROM CUSTOM_LOV_SEC_USER_GRP WHERE LOV_ID BETWEEN 2100 AND 2199")));

            // the list shows it under its group once the editor is closed, and the search finds it by LOV
            TreeListNode oNode = Ui.Field<TreeList>(f, "xtlActionItem").FindNodeByFieldValue("LOV_DESCRIPTION", "A3 sheet 2100");
            Assert.Equal("Users|Class 2100|Size 2100|Documents\\ENG\\N2100|1", oNode.ParentNode["GROUP_DESC"] + "|" + oNode["CLASS_NAME"] + "|" + oNode["CHAR_NAME"] + "|" + oNode["OBJECT_TYPE"] + "|" + oNode["CAN_VIEW"]);
            Assert.Equal(0, oNode[Ui.Field<DevExpress.XtraTreeList.Columns.TreeListColumn>(f, "treeListColumn9")]);   // the Modify column shows CAN_MODIFY
            // Searching by LOV with the partial text "A3 sheet 21" still finds "A3 sheet 2100".
            // The result is a single group node holding a single value node.
            Ui.Field<ToolStripComboBox>(f, "tscbSearchCriteria").SelectedItem = "Lov";
            Ui.Field<ToolStripComboBox>(f, "tscbLookFor").Text = "A3 sheet 21";
            Ui.Click(f, "tsbSearch_Click");
            TreeList oFound = Ui.Field<TreeList>(f, "xtlActionItem");
            Assert.Equal("Users", Assert.Single(oFound.Nodes.Cast<TreeListNode>())["GROUP_DESC"]);
            Assert.Equal("A3 sheet 2100", Assert.Single(oFound.Nodes[0].Nodes.Cast<TreeListNode>())["LOV_DESCRIPTION"]);
            f.Close();
        }
    }

    [Fact]
    public void LovRights_UserTab_SavesTheValueAndUsersOfThatTab_RemoveUserDeletesTheRight()
    {
        Seed(22);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmCustomCharLOVSecurity d = Ui.Show(new frmCustomCharLOVSecurity(ref oTools));
            // Index 1 is the user tab, whose controls have separate names from the group tab's.
            Ui.Field<TabControl>(d, "tabLOV").SelectedIndex = 1;
            Application.DoEvents();
            Pick(d, "cmbObjectType", "Project");                              // the tab's genealogy tree gives way to the projects
            Assert.False(Ui.Field<TreeList>(d, "xtlUserseclevels").Visible);
            Assert.True(Ui.Field<TreeList>(d, "xtlLovUserObjectsTypes").Visible);
            Pick(d, "cmbObjectType", "Document");
            Assert.True(Ui.Field<TreeList>(d, "xtlUserseclevels").Visible);
            Ui.Focus(d, "xtlUserseclevels", "GENO_KEY", 2200);
            FocusRow(d, "gridView2", "CHAR_ID", 2201);
            // Value 2203 is A4, the third value seeded on characteristic 2201.
            Ui.Focus(d, "grdUserLov", "LOV_ID", 2203);
            // Both logins are staged before any tick, so a single save writes both rows.
            foreach (string sLogin in new[] { "guest", "admin" })
            {
                Ui.Focus(d, "xtlUsers", "LOGIN_NAME", sLogin);
                Ui.Click(d, "button1_Click");
            }
            Ui.Focus(d, "xtlUserRights", "LOGIN_NAME", "guest")["CAN_VIEW"] = 1;
            Ui.Focus(d, "xtlUserRights", "LOGIN_NAME", "admin")["CAN_ADD"] = 1;
            Ui.Click(d, "btnSave_Click");
            Assert.Equal(new[] { "M_1812" }, ui.Messages);
            // Ordered by login: admin gets add only and guest gets view only, each on value 2203.
            Assert.Equal("2203,admin,1,0,0;2203,guest,0,0,1", Rights(oDb.Query("SELECT LOV_ID, LOGIN_NAME, CAN_ADD, CAN_MODIFY, CAN_VIEW FROM CUSTOM_LOV_SEC_USER WHERE LOV_ID BETWEEN 2200 AND 2299 ORDER BY LOGIN_NAME")));

            Ui.Focus(d, "xtlUserRights", "LOGIN_NAME", "guest");             // Remove User: out of the list and the table
            Ui.Click(d, "button2_Click");
            Assert.Equal("admin", Assert.Single(Ui.Field<TreeList>(d, "xtlUserRights").Nodes.Cast<TreeListNode>())["LOGIN_NAME"]);
            // Removing guest leaves admin's row untouched.
            Assert.Equal("2203,admin", Rights(oDb.Query("SELECT LOV_ID, LOGIN_NAME FROM CUSTOM_LOV_SEC_USER WHERE LOV_ID BETWEEN 2200 AND 2299")));
            d.Close();
        }
    }

    [Fact]
    public void LovRights_RemoveDropsStagedAndSavedGroups_NoValueChosenWritesNothing_GuestCannotOpenEditor()
    {
        Seed(23);
        // Node 2360 gets two links, 2360 to class 2300 and 2361 to class 2360, and both classes
        // hold characteristic 2301. Listing that node's characteristics therefore yields CHAR_ID
        // 2301 twice, which gives the uniqueness message checked at the end.
        oDb.Execute("INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, LVL_CODE_DISP_STRING, GENEALOGY_STRING) VALUES (2360, 2, 0, 1, N'N2360', N'Node 2360', N'N2360 - Node 2360', N'Documents\\ENG\\N2360')",
            "INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES (2360, N'Class 2360')",
            "INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES (2360, 2301)",              // Size 2300 in two classes of node 2360
            "INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE, OBJ_TYPE_ID, CLASS_ID) VALUES (2360, 0, 2360, 2300), (2361, 0, 2360, 2360)");
        Shared.Tools oTools = oDb.NewTools();
        // Saved group rights on this seed's values, ordered by group.
        Func<string> Saved = () => Rights(oDb.Query("SELECT LOV_ID, USER_GROUP_ID, CAN_VIEW FROM CUSTOM_LOV_SEC_USER_GRP WHERE LOV_ID BETWEEN 2300 AND 2399 ORDER BY USER_GROUP_ID"));
        using (Ui ui = new Ui())
        {
            frmCustomCharLOVSecurity d = Ui.Show(new frmCustomCharLOVSecurity(ref oTools));
            Ui.Focus(d, "xtlGroups", "GROUP_CODE", 2);
            Ui.Click(d, "btnRight_Click");                           // no value chosen yet
            Ui.Click(d, "btnSave_Click");
            // Adding a group and saving with no value chosen each raise a message, and nothing is
            // written.
            Assert.Equal(new[] { "M_3211", "M_3279" }, ui.Messages);
            Assert.Equal("", Saved());

            Pick(d, "cboObjectType", "Document");
            Ui.Focus(d, "xtlExplorer", "GENO_KEY", 2300);
            FocusRow(d, "gridView1", "CHAR_ID", 2301);
            Ui.Focus(d, "xtlListOFvalues", "LOV_ID", 2301);
            foreach (int iGroup in new[] { 1, 2 })
            {
                Ui.Focus(d, "xtlGroups", "GROUP_CODE", iGroup);
                Ui.Click(d, "btnRight_Click");
            }
            Ui.Focus(d, "xtlLOVSeelectedgrp", "USER_GROUP_ID", 1)["CAN_VIEW"] = 1;
            Ui.Click(d, "btnSave_Click");
            // Group 2, staged with nothing ticked, is still saved, with view 0.
            Assert.Equal("2301,1,1;2301,2,0", Saved());
            Ui.Focus(d, "xtlLOVSeelectedgrp", "USER_GROUP_ID", 2);
            Ui.Click(d, "btnLeft_Click");                            // saved right: gone from the database and the tree
            Assert.Equal("2301,1,1", Saved());
            TreeList oGroups = Ui.Field<TreeList>(d, "xtlLOVSeelectedgrp");
            Assert.Equal(1, oGroups.Nodes.Count);

            Ui.Focus(d, "xtlGroups", "GROUP_CODE", 2);
            Ui.Click(d, "btnRight_Click");
            Ui.Focus(d, "xtlLOVSeelectedgrp", "USER_GROUP_ID", 2);
            Ui.Click(d, "btnLeft_Click");                            // staged right: dropped, not saved later
            Ui.Click(d, "btnSave_Click");
            Assert.Equal("2301,1,1", Saved());
            // The tree still holds only group 1, so the staged group was not added back by the
            // save.
            Assert.Equal(1, oGroups.Nodes.Count);

            ui.Messages.Clear();                                                // a node whose characteristics cannot be listed says so
            Ui.Focus(d, "xtlExplorer", "GENO_KEY", 2360);
            // The message is the one a DataTable gives when a uniqueness rule on its columns is
            // broken, here by the repeated characteristic 2301.
            Assert.StartsWith("These columns don't currently have unique values", Assert.Single(ui.Messages));
            d.Close();
        }

        Shared.Tools oGuest = oDb.NewTools("guest");
        using (Ui ui = new Ui())
        {
            frmCustomLovSecurity f = Ui.Show(new frmCustomLovSecurity(ref oGuest));
            // Guest can neither create nor edit LOV rights from the list.
            Assert.False(Ui.Field<ToolStripButton>(f, "tsbNew").Enabled || Ui.Field<ToolStripButton>(f, "tsbEdit").Enabled);
            // The list still shows the rights saved above: A1 sheet 2300 is value 2301, on which
            // group 1 has view.
            Assert.NotNull(Ui.Field<TreeList>(f, "xtlActionItem").FindNodeByFieldValue("LOV_DESCRIPTION", "A1 sheet 2300"));
            f.Close();
        }
    }
}
