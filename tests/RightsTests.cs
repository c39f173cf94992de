// Tests of the rights jobs (issue 8): rights on characteristics per class link (frmCustomCharSecurity, saved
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

[Collection("Database")]
public class RightsTests
{
    readonly DatabaseFixture oDb;
    public RightsTests(DatabaseFixture oDb) { this.oDb = oDb; }

    /// <summary>A document genealogy node n00 (under ENG) with class n00 holding characteristics n01, n02,
    /// linked to the node as O_C_LINK_ID n00 (and through CUSTOM_GENEALOGY_AND_CLASS), LOV values n01-n03 on n01.</summary>
    void Seed(int n)
    {
        int k = n * 100;
        oDb.Execute(
            $"INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, LVL_CODE_DISP_STRING) VALUES ({k}, 2, 0, 1, N'N{k}', N'Node {k}', N'N{k} - Node {k}')",
            $"INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES ({k}, N'Class {k}')",
            $"INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, FIELD_SIZE, LOV_TYPE, FIELD_NAME) VALUES ({k + 1}, N'Size {k}', 1, 20, 1, N'CHAR_{k + 1}'), ({k + 2}, N'Scale {k}', 1, 20, 0, N'CHAR_{k + 2}')",
            $"INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES ({k}, {k + 1}), ({k}, {k + 2})",
            $"INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE, OBJ_TYPE_ID, CLASS_ID) VALUES ({k}, 0, {k}, {k})",
            $"INSERT INTO CUSTOM_GENEALOGY_AND_CLASS (GENO_KEY, CLASS_ID) VALUES ({k}, {k})",
            $"INSERT INTO CUSTOM_LOV_MSTR (LOV_ID, CLASS_ID, CHAR_ID, LOV_VALUE, LOV_DESCRIPTION, LOV_DISPLAY) VALUES ({k + 1}, {k}, {k + 1}, N'A1', N'A1 sheet {k}', N'A1'), ({k + 2}, {k}, {k + 1}, N'A3', N'A3 sheet {k}', N'A3'), ({k + 3}, {k}, {k + 1}, N'A4', N'A4 sheet {k}', N'A4')");
    }

    static TreeListNode Focus(object oForm, string sTree, string sField, object oValue)
    {
        TreeList oTree = Ui.Field<TreeList>(oForm, sTree);
        TreeListNode oNode = oTree.FindNodeByFieldValue(sField, oValue);
        Assert.True(oNode != null, sTree + ": no node " + sField + " = " + oValue);
        oTree.FocusedNode = oNode;
        Application.DoEvents();
        return oNode;
    }

    static void FocusRow(object oForm, string sView, string sField, object oValue)
    {
        GridView oView = Ui.Field<GridView>(oForm, sView);
        int iRow = oView.LocateByValue(0, oView.Columns[sField], oValue);
        Assert.True(iRow >= 0, sView + ": no row " + sField + " = " + oValue);
        oView.FocusedRowHandle = iRow;
        Application.DoEvents();
    }

    static void Pick(object oForm, string sCombo, string sItem)
    {
        ComboBox oCombo = Ui.Field<ComboBox>(oForm, sCombo);
        oCombo.SelectedItem = oCombo.Items.Cast<object>().First(o => o.ToString() == sItem);
        Application.DoEvents();
    }

    static string Rights(DataTable oDt) =>
        string.Join(";", oDt.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(v => v.ToString()))));

    [Fact]
    public void CharRights_GroupTab_StagedGroupIsSavedAndShownOnReopen()
    {
        Seed(11);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmCustomCharSecurity f = Ui.Show(new frmCustomCharSecurity(ref oTools));
            Pick(f, "cboObjectType", "Document");
            Focus(f, "xtlExplorer", "GENO_KEY", 1100);
            FocusRow(f, "gridView1", "CHAR_ID", 1101);
            Focus(f, "xtlGroups", "GROUP_CODE", 2);
            Ui.Click(f, "btnRight_Click");
            TreeListNode oNode = Focus(f, "treeList1", "USER_GROUP_ID", 2);
            oNode["CAN_MODIFY"] = 1;
            Ui.Click(f, "ricCanModifyG_CheckStateChanged");
            Ui.Click(f, "cmdOk_Click");
            Assert.Equal("1100,1101,2,0,1,1", Rights(oDb.Query("SELECT O_C_LINK_ID, CHAR_ID, USER_GROUP_ID, CAN_ADD, CAN_MODIFY, CAN_VIEW FROM CUSTOM_CHAR_SEC_USER_GRP WHERE O_C_LINK_ID = 1100")));
            Assert.Single(ui.Messages);
            f.Close();
        }
    }

    /// <summary>Runs act on the dialog of type T when it opens, posted to its message loop (a message box
    /// shown from inside the Ui timer's tick would not be answered), then closes it; Check rethrows a failure.</summary>
    sealed class Dialog<T> where T : Form
    {
        Exception oFail;
        bool bRan;
        public Dialog(Ui ui, Action<T> act)
        {
            ui.OnDialog<T>(d => d.BeginInvoke((Action)(() =>
            {
                try { act(d); bRan = true; } catch (Exception ex) { oFail = ex; } finally { d.Close(); }
            })));
        }
        public void Check() { if (oFail != null) throw new Exception("dialog " + typeof(T).Name + ": " + oFail.Message, oFail); Assert.True(bRan, typeof(T).Name + " did not open"); }
    }

    [Fact]
    public void LovRights_NewOpensEditor_StagedGroupIsSavedAndListed()
    {
        Seed(21);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmCustomLovSecurity f = Ui.Show(new frmCustomLovSecurity(ref oTools));
            var oDlg = new Dialog<frmCustomCharLOVSecurity>(ui, d =>
            {
                Pick(d, "cboObjectType", "Document");
                Focus(d, "xtlExplorer", "GENO_KEY", 2100);
                FocusRow(d, "gridView1", "CHAR_ID", 2101);
                Focus(d, "xtlListOFvalues", "LOV_ID", 2102);
                Focus(d, "xtlGroups", "GROUP_CODE", 2);
                Ui.Click(d, "btnRight_Click");
                TreeListNode oNode = Focus(d, "xtlLOVSeelectedgrp", "USER_GROUP_ID", 2);
                oNode["CAN_VIEW"] = 1;
                Ui.Click(d, "btnSave_Click");
            });
            Ui.Click(f, "tsbNew_Click");
            oDlg.Check();
            Assert.Equal("2102,2,0,0,1", Rights(oDb.Query("SELECT LOV_ID, USER_GROUP_ID, CAN_ADD, CAN_MODIFY, CAN_VIEW FROM CUSTOM_LOV_SEC_USER_GRP WHERE LOV_ID BETWEEN 2100 AND 2199")));
            Assert.Equal(new[] { "M_1812" }, ui.Messages);
            f.Close();
        }
    }
}
