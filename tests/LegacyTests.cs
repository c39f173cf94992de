// Tests of the jobs of the older property model (CHAR_MSTR, CLASS_MSTR, CLASS_CHAR_MSTR, OBJ_TYPE_CLASS, LOV,
// OT_CLS_CHR_SECURITY, OT_CLS_CHR_LOV_SECURITY, CHR_VALUES_*): order and order-system values through Functions and
// frmPropertyValuesNew (CHAR_SECURITY_PROJECT, frmLOVSelect), characteristics on classes (frmLinkClassProperty,
// frmListOfValues), classes on object types (frmObjClassLink), group permits on class characteristics and on LOV values
// (frmObjectCharecterSecurity, frmObjectCharecterLOVSecurity), the class search (frmSearchClass); then the rules: the edit
// permit that makes a value read-only, a value the login may not view, a value too wide, no visible property, the tree's
// handlers marking rows for save, the admin check. Each test makes its own classes, characteristics and object types.
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomProperties;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

/// <summary>
/// Puts the class in the xUnit collection named Database, so it gets the same DatabaseFixture
/// instance as the other classes of that collection, and none of their tests run in parallel with
/// these.
/// </summary>
[Collection("Database")]
public class LegacyTests
{
    /// <summary>
    /// Runs each test's SQL and builds the Shared.Tools logins; the seeded rows stay in the
    /// database, which is why every test seeds under an id range of its own.
    /// </summary>
    readonly DatabaseFixture oDb;
    public LegacyTests(DatabaseFixture oDb) { this.oDb = oDb; }

    /// <summary>k = 60000 + 100 n: class k 'Dims k' with Length k+10 (text, 10 wide), Colour k+11 (LOV k+20 RED, k+21 BLUE),
    /// Weight k+12 (number, 5); class k+1 'Trim k' with Length. Class k is linked to orders (LINK_ID k) and to document type
    /// Tk (k+2); class k+1 to part group Gk (k+1). Weight may be viewed, not edited, by group 1 (admin's).</summary>
    int Seed(int n)
    {
        // Ids step by 100 per test number so the seeds never collide: Seed(3) gives k 60300,
        // characteristics 60310 to 60312, LOVs 60320 and 60321, and links 60300 to 60302.
        int k = 60000 + 100 * n;
        // The three OBJ_TYPE_CLASS rows tie each link to a different kind of object: ISORDER for
        // orders (LINK_ID k), PARTGROUP_CODE for part group Gk (k+1) and DOCTYP_CODE for document
        // type Tk (k+2). The security forms' tests read their rows back by LINK_ID k+2. The only
        // permit row is on link k, so Weight is locked for group 1 only through the order link.
        oDb.Execute(
            $"INSERT INTO CLASS_MSTR (CL_ID, CL_DESCR, CT_CODE) VALUES ({k}, N'Dims {k}', N'GEN'), ({k + 1}, N'Trim {k}', N'GEN')",
            $"INSERT INTO CHAR_MSTR (CH_ID, CAPTION, DATA_TYPE, DATA_WIDTH, DEFAULT_VALUE, DECIMAL_WIDTH, MANDATORY, LOV) VALUES " +
            $"({k + 10}, N'Length {k}', 1, 10, N'', 0, 0, 0), ({k + 11}, N'Colour {k}', 1, 10, N'', 0, 0, 1), ({k + 12}, N'Weight {k}', 0, 5, N'', 0, 0, 0)",
            $"INSERT INTO LOV (LOV_ID, LOV_VALUE, LOV_DESCR, CH_ID) VALUES ({k + 20}, N'RED', N'Red paint', {k + 11}), ({k + 21}, N'BLUE', N'Blue paint', {k + 11})",
            $"INSERT INTO CLASS_CHAR_MSTR (CL_ID, CH_ID) VALUES ({k}, {k + 10}), ({k}, {k + 11}), ({k}, {k + 12}), ({k + 1}, {k + 10})",
            $"INSERT INTO DOC_TYPE_MSTR (DOC_TYPE_CODE, DESCR) VALUES (N'T{k}', N'Type {k}')",
            $"INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, ISORDER) VALUES ({k}, {k}, 1)",
            $"INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, PARTGROUP_CODE) VALUES ({k + 1}, {k + 1}, N'G{k}')",
            $"INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, DOCTYP_CODE) VALUES ({k + 2}, {k}, N'T{k}')",
            $"INSERT INTO OT_CLS_CHR_SECURITY (LINK_ID, CL_ID, CH_ID, LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT) VALUES ({k}, {k}, {k + 12}, 1, 1, 0)");
        return k;
    }

    /// <summary>
    /// Flattens a query result, with fields joined by commas and rows by semicolons. The rows
    /// (60110, 12cm, admin) and (60111, BLUE, admin) give "60110,12cm,admin;60111,BLUE,admin". No
    /// rows give "", which the asserts use to mean nothing is stored.
    /// </summary>
    string Rows(string sSql) => string.Join(";", oDb.Query(sSql).Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));

    /// <summary>Clicks a cell of the focused node as the user does (a check cell toggles, raising CellValueChanging/Changed).</summary>
    static void ClickCell(object oForm, string sTree, string sField)
    {
        TreeList oTree = Ui.Field<TreeList>(oForm, sTree);
        // CellClicked is a non-public TreeList method reached by reflection with the focused node
        // and the named column, so callers must focus the row first. Going through it, rather than
        // setting the node's value, runs the tree's own editor and change events, which are what
        // mark ROWSTATUS and ROW_STATUS.
        typeof(TreeList).GetMethod("CellClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oTree, new object[] { oTree.FocusedNode, oTree.Columns[sField] });
        // Lets queued window messages and handlers run before the caller reads the node.
        Application.DoEvents();
    }

    /// <summary>Types a value into a text cell of the focused node and posts it, as the user does.</summary>
    static void TypeCell(object oForm, string sTree, string sField, string sValue)
    {
        // The click opens the cell's editor, so ActiveEditor is set for the next lines; PostEditor
        // then writes the typed text into the node and raises the change events a user's entry
        // raises.
        ClickCell(oForm, sTree, sField);
        TreeList oTree = Ui.Field<TreeList>(oForm, sTree);
        oTree.ActiveEditor.Text = sValue;
        oTree.PostEditor();
        Application.DoEvents();
    }

    static void Pick(object oForm, string sItem)
    {
        // Selects the object-type item by its displayed text, for example "Document"; First throws
        // if no item has that text, which fails the test here. DoEvents lets the selection's
        // handlers reload the object list before the caller focuses a node in it.
        ComboBox oCombo = Ui.Field<ComboBox>(oForm, "cboObjectType");
        oCombo.SelectedItem = oCombo.Items.Cast<object>().First(o => o.ToString() == sItem);
        Application.DoEvents();
    }

    [Fact]
    public void Order_PropertiesOpen_LovPickAndSave_ValuesReadBackOnReopen()
    {
        int k = Seed(1);
        Shared.Tools oTools = oDb.NewTools();
        string sErr = "";
        using (Ui ui = new Ui())
        {
            // The handler is registered before SetOrderProperties, the call that opens
            // frmPropertyValuesNew, and runs while that call is in progress.
            ui.OnDialog<frmPropertyValuesNew>(f =>
            {
                // Length gets its value directly on the node; Colour, an LOV characteristic, is
                // set through the picker below.
                Ui.Focus(f, "xtlProperty", "CH_ID", k + 10)["CH_VALUE"] = "12cm";
                Ui.Focus(f, "xtlProperty", "CH_ID", k + 11);
                // The picker's handler is registered before btnLOV opens it; it focuses BLUE
                // (k+21) and confirms, which puts BLUE on the focused Colour node.
                ui.OnDialog<frmLOVSelect>(d => { Ui.Focus(d, "xtlLOVValues", "LOV_ID", k + 21); Ui.Click(d, "btnSelect_Click"); });
                Ui.Click(f, "btnLOV_Click");
                Ui.Click(f, "btnSave_Click");
                if (f.Visible) f.Close();   // a refused save leaves the dialog open
            });
            // The order id is also k, so the values land under ORDER_ID k.
            Assert.Equal(1, new Functions(ref oTools).SetOrderProperties(k, 1, ref sErr));
            Assert.Empty(ui.Messages);
            // The stored value is the LOV's text rather than its id, and each row carries the
            // saving login; Weight, left empty, has no row.
            Assert.Equal($"{k + 10},12cm,admin;{k + 11},BLUE,admin",
                Rows($"SELECT CH_ID, CH_VALUE, LAST_EDITED_BY FROM CHR_VALUES_PROJECT WHERE ORDER_ID = {k} ORDER BY CH_ID"));

            string sShown = null;
            // A second open of the same order reads the stored values back into the tree.
            ui.OnDialog<frmPropertyValuesNew>(f =>
            {
                sShown = Ui.Focus(f, "xtlProperty", "CH_ID", k + 10)["CH_VALUE"] + "," + Ui.Focus(f, "xtlProperty", "CH_ID", k + 11)["CH_VALUE"];
                f.Close();
            });
            new Functions(ref oTools).SetOrderProperties(k, 1, ref sErr);
            Assert.Equal("12cm,BLUE", sShown);
        }
    }

    [Fact]
    public void OrderSystem_PartGroupProperties_SaveWritesOrderSystemValues()
    {
        int k = Seed(2);
        Shared.Tools oTools = oDb.NewTools();
        string sErr = "";
        Functions oFunctions = new Functions(ref oTools);                     // the order's dialog first, on the same object
        using (Ui ui = new Ui())
        {
            // The dialog is closed without changes, and the call still answers 1.
            ui.OnDialog<frmPropertyValuesNew>(f => f.Close());
            Assert.Equal(1, oFunctions.SetOrderProperties(k, 1, ref sErr));
        }
        // A stored value of the same order and system item under another part group (H instead of
        // G), which the save below must leave alone.
        oDb.Execute($"INSERT INTO CHR_VALUES_ORDER_SI (ORDER_ID, SI_ID, PART_GROUP, CL_ID, CH_ID, CH_VALUE) VALUES ({k}, 7, N'H{k}', {k + 1}, {k + 10}, N'40mm')");
        using (Ui ui = new Ui())
        {
            int iNodes = -1;
            ui.OnDialog<frmPropertyValuesNew>(f =>
            {
                // Only class k+1 is linked to part group Gk, and it holds only Length, so the tree
                // has one node.
                iNodes = Ui.Field<TreeList>(f, "xtlProperty").Nodes.Count;
                Ui.Focus(f, "xtlProperty", "CH_ID", k + 10)["CH_VALUE"] = "55mm";
                Ui.Click(f, "btnSave_Click");
            });
            // Loads the characteristics of the classes linked to part group Gk for system item 7
            // of order k.
            Assert.Equal(1, oFunctions.SetOrderSystemProperties(k, 7, $"G{k}", ref sErr));
            Assert.Equal(1, iNodes);
            // Rows are sorted by part group, so the new G row (class k+1, 55mm) comes before the
            // untouched H row.
            Assert.Equal($"{k},7,G{k},{k + 1},{k + 10},55mm;{k},7,H{k},{k + 1},{k + 10},40mm",      // another part group's value stays
                Rows($"SELECT ORDER_ID, SI_ID, PART_GROUP, CL_ID, CH_ID, CH_VALUE FROM CHR_VALUES_ORDER_SI WHERE ORDER_ID = {k} ORDER BY PART_GROUP"));
        }
    }

    [Fact]
    public void PropertyValues_EditPermitLocksValue_TooWideValueIsRefused_MaskedValueIsKeptOnSave()
    {
        // Here k is 60300.
        int k = Seed(3);
        // Length may not be viewed by group 1: its stored value shows masked, and Save neither checks nor writes it.
        oDb.Execute($"INSERT INTO OT_CLS_CHR_SECURITY (LINK_ID, CL_ID, CH_ID, LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT) VALUES ({k}, {k}, {k + 10}, 1, 0, 0)",
            $"INSERT INTO CHR_VALUES_PROJECT (ORDER_ID, CL_ID, CH_ID, CH_VALUE) VALUES ({k}, {k}, {k + 10}, N'secret')");
        Shared.Tools oTools = oDb.NewTools();
        string sErr = "", sSql = $"SELECT CH_ID, CH_VALUE FROM CHR_VALUES_PROJECT WHERE ORDER_ID = {k} ORDER BY CH_ID";
        using (Ui ui = new Ui())
        {
            // Nullable, so a handler that never ran leaves null and the asserts fail instead of
            // passing on a default value.
            bool? bWeightEditable = null, bColourEditable = null;
            object oMasked = null;
            ui.OnDialog<frmPropertyValuesNew>(f =>
            {
                TreeList oTree = Ui.Field<TreeList>(f, "xtlProperty");
                Ui.Focus(f, "xtlProperty", "CH_ID", k + 12);
                // AllowEdit of the value column follows the focused node, so it is read right
                // after each Focus. Weight's seeded permit (view 1, edit 0, group 1) makes it
                // false.
                bWeightEditable = oTree.Columns["CH_VALUE"].OptionsColumn.AllowEdit;
                // Fourteen characters go into Colour, whose DATA_WIDTH is 10, so Save refuses the
                // value.
                Ui.Focus(f, "xtlProperty", "CH_ID", k + 11)["CH_VALUE"] = "TOO-WIDE-VALUE";
                // Colour has no permit row for group 1, so it stays editable.
                bColourEditable = oTree.Columns["CH_VALUE"].OptionsColumn.AllowEdit;
                oMasked = Ui.Focus(f, "xtlProperty", "CH_ID", k + 10)["CH_VALUE"];
                // The refused save raises one message; the handler closes the dialog itself
                // because a refusal leaves it open.
                Ui.Click(f, "btnSave_Click");
                f.Close();
            });
            new Functions(ref oTools).SetOrderProperties(k, 1, ref sErr);
            Assert.False(bWeightEditable);
            Assert.True(bColourEditable);
            Assert.Equal("<View Restricted>", oMasked);
            // There is exactly one message, the width refusal.
            Assert.Contains("M_5671", Assert.Single(ui.Messages));
            // Nothing was written, and Length still holds its seeded value rather than the mask
            // text.
            Assert.Equal($"{k + 10},secret", Rows(sSql));

            ui.OnDialog<frmPropertyValuesNew>(f =>
            {
                // RED is three characters, within the width, so this save goes through.
                Ui.Focus(f, "xtlProperty", "CH_ID", k + 11)["CH_VALUE"] = "RED";
                Ui.Click(f, "btnSave_Click");
                if (f.Visible) f.Close();   // a refused save leaves the dialog open
            });
            Assert.Equal(1, new Functions(ref oTools).SetOrderProperties(k, 1, ref sErr));
            // ui.Messages spans both dialogs, so a count that is still one shows the second save
            // raised no message.
            Assert.Single(ui.Messages);
            // Colour is now stored, and Length keeps its seeded value because a masked value is
            // neither checked nor written.
            Assert.Equal($"{k + 10},secret;{k + 11},RED", Rows(sSql));
        }
    }

    [Fact]
    public void Order_NoPropertyTheLoginMayView_GivesTheInformationAndNoDialog()
    {
        int k = Seed(4);
        // A login whose only group may view none of the characteristics linked to orders.
        oDb.Execute($"INSERT INTO USER_GROUP_MSTR (GROUP_CODE, GROUP_DESC) VALUES ({k}, N'Blind {k}')",
            $"INSERT INTO USERS_IN_GROUP (GROUP_CODE, LOGIN_NAME) VALUES ({k}, N'blind{k}')",
            $"INSERT INTO OT_CLS_CHR_SECURITY (LINK_ID, CL_ID, CH_ID, LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT) SELECT o.LINK_ID, c.CL_ID, c.CH_ID, {k}, 0, 0 " +
            "FROM OBJ_TYPE_CLASS o INNER JOIN CLASS_CHAR_MSTR c ON c.CL_ID = o.CL_ID WHERE o.ISORDER = 1");
        // Logs in as the new login, whose only group is k.
        Shared.Tools oTools = oDb.NewTools("blind" + k);
        string sErr = "";
        using (Ui ui = new Ui())
        {
            bool bOpened = false;
            ui.OnDialog<frmPropertyValuesNew>(f => { bOpened = true; f.Close(); });
            // The call still returns 1 even though no dialog opens.
            Assert.Equal(1, new Functions(ref oTools).SetOrderProperties(k, 1, ref sErr));
            Assert.False(bOpened);
            // Instead of the dialog, the login gets a single message.
            Assert.Contains("M_2103", Assert.Single(ui.Messages));
        }
    }

    [Fact]
    public void LinkClassProperty_TickedCharacteristicIsMarkedAndSaved_UntickRemovesIt_LovListShown()
    {
        int k = Seed(5);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            // The form is shown modeless, so the test drives it directly instead of through
            // OnDialog.
            frmLinkClassProperty f = Ui.Show(new frmLinkClassProperty(ref oTools));
            // Focusing class k+1 loads its characteristics, with CHK 1 on those linked to it; Seed
            // linked only Length.
            Ui.Focus(f, "xtlClass", "CL_ID", k + 1);
            Assert.Equal(1, Convert.ToInt32(Ui.Focus(f, "xtlChDetails", "CH_ID", k + 10)["CHK"]));
            TreeListNode oNode = Ui.Focus(f, "xtlChDetails", "CH_ID", k + 12);
            // Ticking Weight's check cell marks its row U before any save.
            ClickCell(f, "xtlChDetails", "CHK");
            Assert.Equal("U", oNode["ROWSTATUS"]);
            Ui.Click(f, "btnUpdate_Click");
            // The update links Weight to class k+1 beside Length and resets the row to O.
            Assert.Equal($"{k + 10};{k + 12}", Rows($"SELECT CH_ID FROM CLASS_CHAR_MSTR WHERE CL_ID = {k + 1} ORDER BY CH_ID"));
            Assert.Equal("O", oNode["ROWSTATUS"]);

            Ui.Focus(f, "xtlChDetails", "CH_ID", k + 10);
            // Unticking Length and updating deletes its link and leaves Weight's link in place.
            ClickCell(f, "xtlChDetails", "CHK");
            Ui.Click(f, "btnUpdate_Click");
            Assert.Equal($"{k + 12}", Rows($"SELECT CH_ID FROM CLASS_CHAR_MSTR WHERE CL_ID = {k + 1}"));

            Ui.Focus(f, "xtlChDetails", "CH_ID", k + 11);
            // btnViewLOV leaves one frmListOfValues open after the click returns; Single fails if
            // there is none or more than one.
            Ui.Click(f, "btnViewLOV_Click");
            frmListOfValues d = Application.OpenForms.OfType<frmListOfValues>().Single();
            // Colour's two LOVs are listed, RED before BLUE.
            Assert.Equal(new[] { "RED", "BLUE" }, Ui.Field<TreeList>(d, "xtlLOV").Nodes.Cast<TreeListNode>().Select(n => n["LOV_VALUE"].ToString()));
            d.Close();
            Assert.Empty(ui.Messages);
            f.Close();
        }
    }

    [Fact]
    public void ObjClassLink_SaveWithoutObjectIsRefused_TickedClassIsLinked_DeleteUnlinks()
    {
        int k = Seed(6);
        Shared.Tools oTools = oDb.NewTools();
        // Ui is set to reply Yes.
        using (Ui ui = new Ui { Answer = DialogResult.Yes })
        {
            frmObjClassLink f = Ui.Show(new frmObjClassLink("", ref oTools));
            // No object type is focused yet, so adding classes is refused with a message.
            Ui.Click(f, "btnAddClass_Click");
            Assert.Contains("M_3236", Assert.Single(ui.Messages));

            // Drops Seed's link of class k to Tk so that the add below inserts it again.
            oDb.Execute($"DELETE FROM OBJ_TYPE_CLASS WHERE LINK_ID = {k + 2}");
            // Object types are keyed by ID, here the document type code Tk.
            Ui.Focus(f, "xtlObjectType", "ID", $"T{k}");
            Ui.Focus(f, "xtlClass_char_View", "CL_ID", k);
            ClickCell(f, "xtlClass_char_View", "CHK");
            Ui.Click(f, "btnAddClass_Click");
            Assert.Equal($"{k}", Rows($"SELECT CL_ID FROM OBJ_TYPE_CLASS WHERE DOCTYP_CODE = N'T{k}'"));
            // After the add, the class row shows ticked, read back from the stored link.
            Assert.Equal(1, Convert.ToInt32(Ui.Focus(f, "xtlClass_char_View", "CL_ID", k)["CHK"]));

            // Deleting with the class still focused removes the link that was just made.
            Ui.Click(f, "btnDeleteClass_Click");
            Assert.Equal("", Rows($"SELECT CL_ID FROM OBJ_TYPE_CLASS WHERE DOCTYP_CODE = N'T{k}'"));
            // The refusal plus two more messages raised after it.
            Assert.Equal(3, ui.Messages.Count);
            f.Close();
        }
    }

    [Fact]
    public void CharSecurity_AddGroupWithViewPermit_ChangeEditPermit_RemoveGroup()
    {
        int k = Seed(7);
        Shared.Tools oTools = oDb.NewTools();
        // LINK_ID k+2 is Seed's link of class k to document type Tk, the one picked below.
        string sSql = $"SELECT LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT FROM OT_CLS_CHR_SECURITY WHERE LINK_ID = {k + 2} AND CH_ID = {k + 10}";
        using (Ui ui = new Ui())
        {
            frmObjectCharecterSecurity f = Ui.Show(new frmObjectCharecterSecurity(ref oTools));
            // Moving a group before any object type is picked is refused with a message.
            Ui.Click(f, "btnRight_Click");
            Assert.Contains("Object Type not selected", Assert.Single(ui.Messages));
            Pick(f, "Document");
            Ui.Focus(f, "xtlObjectType", "ID", $"T{k}");

            Ui.Focus(f, "xtlChar", "CH_ID", k + 10);
            Ui.Focus(f, "xtlAvailableGroups", "GROUP_CODE", 2);
            Ui.Click(f, "btnRight_Click");
            Ui.Focus(f, "xtlSelectedGroups", "LOGIN_GROUP", 2);
            // The group arrives with both permits off; one click on VIEW_PERMIT turns it on.
            ClickCell(f, "xtlSelectedGroups", "VIEW_PERMIT");
            Ui.Click(f, "btnUpdate_Click");
            Assert.Equal("2,1,0", Rows(sSql));

            TreeListNode oNode = Ui.Focus(f, "xtlSelectedGroups", "LOGIN_GROUP", 2);
            ClickCell(f, "xtlSelectedGroups", "EDIT_PERMIT");
            // The change to the stored row is marked U before the update.
            Assert.Equal("U", oNode["ROW_STATUS"]);
            Ui.Click(f, "btnUpdate_Click");
            Assert.Equal("2,1,1", Rows(sSql));

            Ui.Focus(f, "xtlSelectedGroups", "LOGIN_GROUP", 2);              // removed and added back: the stored row is updated
            Ui.Click(f, "btnLeft_Click");
            Ui.Focus(f, "xtlAvailableGroups", "GROUP_CODE", 2);
            Ui.Click(f, "btnRight_Click");
            Ui.Click(f, "btnUpdate_Click");
            // The re-added group goes back with both permits at 0, and the update overwrites the
            // stored 1,1.
            Assert.Equal("2,0,0", Rows(sSql));

            Ui.Focus(f, "xtlSelectedGroups", "LOGIN_GROUP", 2);
            Ui.Click(f, "btnLeft_Click");
            // Removing the group and updating deletes its row.
            Ui.Click(f, "btnUpdate_Click");
            Assert.Equal("", Rows(sSql));
            Ui.Click(f, "btnRight_Click");                                      // once deleted, added back as new
            Ui.Click(f, "btnUpdate_Click");
            Assert.Equal("2,0,0", Rows(sSql));
            // Each btnUpdate click gives one M_4374 message, and there are five clicks.
            Assert.Equal(5, ui.Messages.Count(m => m.Contains("M_4374")));
            f.Close();
        }
    }

    [Fact]
    public void LovSecurity_AddGroupWithViewPermit_ChangeEditPermit_RemoveGroup()
    {
        int k = Seed(8);
        Shared.Tools oTools = oDb.NewTools();
        string sSql = $"SELECT LINK_ID, CHAR_ID, LOV_ID, LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT FROM OT_CLS_CHR_LOV_SECURITY WHERE CHAR_ID = {k + 11}";
        using (Ui ui = new Ui())
        {
            frmObjectCharecterLOVSecurity f = Ui.Show(new frmObjectCharecterLOVSecurity(ref oTools));
            // Re-picks the object type, the document type, Colour, BLUE and group 2, so the
            // selected groups are reloaded from the database before each step.
            Action Reopen = () =>
            {
                Pick(f, "Document");
                Ui.Focus(f, "xtlObjectType", "ID", $"T{k}");
                Ui.Focus(f, "xtlChar", "CH_ID", k + 11);
                Ui.Focus(f, "xtlLOV", "LOV_ID", k + 21);
                Ui.Focus(f, "xtlAvailableGroups", "GROUP_CODE", 2);
            };
            Reopen();
            Ui.Click(f, "btnRight_Click");
            Ui.Focus(f, "xtlSelectedGroups", "LOGIN_GROUP", 2);
            // On this form the permit is typed and posted as text instead of toggled by a click.
            TypeCell(f, "xtlSelectedGroups", "VIEW_PERMIT", "1");
            Ui.Click(f, "btnUpdate_Click");
            // LINK_ID k+2, CHAR_ID of Colour, LOV_ID of BLUE, group 2, with view allowed and edit
            // not.
            Assert.Equal($"{k + 2},{k + 11},{k + 21},2,1,0", Rows(sSql));

            Reopen();                                                          // the stored group's edit permit
            Ui.Focus(f, "xtlSelectedGroups", "LOGIN_GROUP", 2);
            TypeCell(f, "xtlSelectedGroups", "EDIT_PERMIT", "1");
            Ui.Click(f, "btnUpdate_Click");
            Assert.Equal($"{k + 2},{k + 11},{k + 21},2,1,1", Rows(sSql));

            Reopen();                                                          // removed and added back: updated, not inserted again
            Ui.Focus(f, "xtlSelectedGroups", "LOGIN_GROUP", 2);
            Ui.Click(f, "btnLeft_Click");
            // Group 2 is moved out and back in before a single update.
            Ui.Click(f, "btnRight_Click");
            Ui.Click(f, "btnUpdate_Click");
            Assert.Equal($"{k + 2},{k + 11},{k + 21},2,0,0", Rows(sSql));

            Reopen();
            Ui.Focus(f, "xtlSelectedGroups", "LOGIN_GROUP", 2);
            Ui.Click(f, "btnLeft_Click");
            Ui.Click(f, "btnUpdate_Click");
            Assert.Equal("", Rows(sSql));
            // Unlike the characteristic form, this form raises no message at any of these steps.
            Assert.Empty(ui.Messages);
            f.Close();
        }
    }

    [Fact]
    public void SearchClass_SearchSelectAndClear()
    {
        int k = Seed(9);
        Shared.Tools oTools = oDb.NewTools();
        // No Ui wraps this test, and no using block owns the form, so finally disposes it.
        frmSearchClass f = Ui.Show(new frmSearchClass(ref oTools));
        try
        {
            Ui.Field<TextBox>(f, "txtClassDesc").Text = $"Trim {k}";
            Ui.Click(f, "btnSearch_Click");
            // Only class k+1 has the description Trim k.
            Assert.Equal(1, Ui.Field<TreeList>(f, "xtlClass").Nodes.Count);
            Ui.Focus(f, "xtlClass", "CL_ID", k + 1);
            Ui.Click(f, "btnSelect_Click");
            // Select hides the form without disposing it, so coDs can still be read.
            Assert.False(f.Visible);
            // coDs holds only the selected class's id and description.
            Assert.Equal($"{k + 1},Trim {k}", string.Join(";", f.coDs.Tables[0].Rows.Cast<DataRow>().Select(r => r["CL_ID"] + "," + r["CL_DESCR"])));

            Ui.Click(f, "btnclear_Click");
            Assert.Equal("", Ui.Field<TextBox>(f, "txtClassDesc").Text);
            // Clear empties the text and lists the classes again, at least the two from Seed.
            Assert.True(Ui.Field<TreeList>(f, "xtlClass").Nodes.Count >= 2);
        }
        finally { f.Dispose(); }
    }

    [Fact]
    public void NonAdministrator_CannotSaveInTheAdminForms()
    {
        // A login outside group 1.
        Shared.Tools oTools = oDb.NewTools("guest");
        using (Ui ui = new Ui())
        {
            Form[] aForms = { new frmLinkClassProperty(ref oTools), new frmObjClassLink("", ref oTools),
                new frmObjectCharecterSecurity(ref oTools), new frmObjectCharecterLOVSecurity(ref oTools) };
            // aButtons runs parallel to aForms: entry i lists the buttons of form i that must be
            // disabled.
            string[][] aButtons = { new[] { "btnUpdate" }, new[] { "btnAddClass", "btnDeleteClass" },
                new[] { "btnRight", "btnLeft", "btnUpdate" }, new[] { "btnRight", "btnLeft", "btnUpdate" } };
            for (int i = 0; i < aForms.Length; i++)
            {
                Ui.Show(aForms[i]);
                // The form name and button name go into the failure text.
                foreach (string sButton in aButtons[i]) Assert.False(Ui.Field<Button>(aForms[i], sButton).Enabled, aForms[i].Name + "." + sButton);
                aForms[i].Close();
            }
            // The buttons are disabled without any message.
            Assert.Empty(ui.Messages);
        }
    }
}
