// Tests of the grid's grouping (GridView.GroupCount with the group column from SortInfo) through the forms
// that group: frmClassCharLinkList (one group row per class, Expand all / Collapse all, Obsolete on a class row) and
// frmCustomCharSecurity (user rights saved while a class row is selected go to every characteristic of the class,
// which getChildRows collects through IsGroupRow / GetChildRowCount / GetChildRowHandle). Each test seeds its own
// class with two characteristics.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CustomProperties;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

[Collection("Database")]
public class GridTests
{
    readonly DatabaseFixture oDb;
    public GridTests(DatabaseFixture oDb)
    {
        this.oDb = oDb;
        foreach (Form oForm in Application.OpenForms.Cast<Form>().ToList()) oForm.Dispose();
    }

    /// <summary>Class k 'Grouped k' with characteristics k+1 'Alpha k', k+2 'Beta k', linked to document node k as O_C_LINK_ID k.</summary>
    void Seed(int k)
    {
        oDb.Execute(
            $"INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, LVL_CODE_DISP_STRING, GENEALOGY_STRING) VALUES ({k}, 2, 0, 1, N'N{k}', N'Node {k}', N'N{k} - Node {k}', N'Documents\\ENG\\N{k}')",
            $"INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES ({k}, N'Grouped {k}')",
            $"INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, FIELD_SIZE, FIELD_NAME) VALUES ({k + 1}, N'Alpha {k}', 1, 20, N'CHAR_{k + 1}'), ({k + 2}, N'Beta {k}', 1, 20, N'CHAR_{k + 2}')",
            $"INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES ({k}, {k + 1}), ({k}, {k + 2})",
            $"INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE, OBJ_TYPE_ID, CLASS_ID) VALUES ({k}, 0, {k}, {k})");
    }

    /// <summary>The group row whose group column holds the value; fails when there is none.</summary>
    static int GroupRow(GridView oView, string sField, object oValue)
    {
        for (int h = -1; oView.IsGroupRow(h); h--)
            if (oValue.Equals(oView.GetRowCellValue(h, oView.Columns[sField]))) return h;
        throw new Exception("no group row " + sField + " = " + oValue);
    }

    [Fact]
    public void ClassList_OneGroupRowPerClass_ExpandCollapseAll_ObsoleteOnTheClassRowObsoletesAllItsLinks()
    {
        int k = 96100;
        Seed(k);
        Shared.Tools oTools = oDb.NewTools();
        frmClassCharLinkList oList = Ui.Show(new frmClassCharLinkList(ref oTools));
        GridView oView = Ui.Field<GridView>(oList, "gvClasses");
        int iGroups = Enumerable.Range(1, 1000).TakeWhile(i => oView.IsGroupRow(-i)).Count();
        Assert.True(iGroups > 0 && oView.RowCount == iGroups && oView.FocusedRowHandle == -1);   // shown collapsed, first class row focused
        int hClass = GroupRow(oView, "CLASS_NAME", $"Grouped {k}");
        Assert.Equal(2, oView.GetChildRowCount(hClass));
        int[] hChars = { oView.GetChildRowHandle(hClass, 0), oView.GetChildRowHandle(hClass, 1) };
        Assert.Equal(new[] { k + 1, k + 2 }, hChars.Select(h => (int)oView.GetDataRow(h)["CHAR_ID"]).OrderBy(i => i));

        Ui.Click(oList, "btnExpandAll_Click");
        Assert.Equal(iGroups + oDb.Query("SELECT CHAR_ID FROM CUSTOM_CLASS_CHAR_MSTR").Rows.Count, oView.RowCount);
        oView.FocusedRowHandle = hChars[1];
        Ui.Click(oList, "btnCollapse_Click");
        Assert.Equal(iGroups, oView.RowCount);
        Assert.Equal(new[] { hClass }, oView.GetSelectedRows());                 // the focus went up to the class row
        Assert.Equal($"Grouped {k}", oView.GetDataRow(hClass)["CLASS_NAME"]);    // a group row's data row is its first row

        using (Ui ui = new Ui { Answer = DialogResult.Yes })
        {
            Ui.Click(oList, "btnObsolete_Click");
            Assert.Contains("M_8005", Assert.Single(ui.Messages));                // the question for a whole class
        }
        Assert.Equal("1,1", string.Join(",", oDb.Query($"SELECT IS_OBSOLETE FROM CUSTOM_CLASS_CHAR_MSTR WHERE CLASS_ID = {k}").Rows.Cast<DataRow>().Select(r => r[0])));
        Assert.Equal("Obsolete", oView.GetDataRow(hChars[1])["STATUS"]);
        oList.Close();
    }

    [Fact]
    public void CharRights_UserRightSavedOnAClassRow_GoesToEveryCharacteristicOfTheClass()
    {
        int k = 96200;
        Seed(k);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmCustomCharSecurity f = Ui.Show(new frmCustomCharSecurity(ref oTools));
            Ui.Field<TabControl>(f, "tabControl1").SelectedIndex = 1;
            ComboBox oCombo = Ui.Field<ComboBox>(f, "cmbUserSec");
            oCombo.SelectedItem = oCombo.Items.Cast<object>().First(o => o.ToString() == "Document");
            Application.DoEvents();
            Ui.Focus(f, "xtlUserExplorer", "GENO_KEY", k);
            GridView oView = Ui.Field<GridView>(f, "gridView2");
            Assert.Equal(3, oView.RowCount);                                     // the form expands its groups
            oView.FocusedRowHandle = 0;                                          // a characteristic row loads its rights table
            oView.FocusedRowHandle = GroupRow(oView, "CLASS_NAME", $"Grouped {k}");
            Ui.Focus(f, "xtlUsers", "LOGIN_NAME", "guest");
            Ui.Click(f, "button1_Click");
            Ui.Focus(f, "xtlUserRights", "LOGIN_NAME", "guest")["CAN_VIEW"] = 1;
            Ui.Click(f, "btnSave_Click");
            Assert.Equal($"{k + 1},guest,1;{k + 2},guest,1", string.Join(";", oDb.Query(
                $"SELECT CHAR_ID, LOGIN_NAME, CAN_VIEW FROM CUSTOM_CHAR_SEC_USER WHERE O_C_LINK_ID = {k} ORDER BY CHAR_ID").Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray))));
            Assert.Equal(new[] { "M_4403" }, ui.Messages.Where(m => m != "M_3556"));
            f.Close();
        }
    }
}
