// Tests of the jobs of issue 7: classes on object kinds (frmObjectGenelogy's list, Add / Properties through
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
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

[Collection("Database")]
public class ObjectClassTests
{
    readonly DatabaseFixture oDb;
    public ObjectClassTests(DatabaseFixture oDb) { this.oDb = oDb; }

    /// <summary>Document node k = 70000 + 100 n under ENG with document k; class k ('Tagging k': characteristics k+1 text,
    /// k+2 number) and class k+50 ('Checks k': k+3), their CHAR_ columns on the value tables. Returns k.</summary>
    int Seed(int n)
    {
        int k = 70000 + 100 * n;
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
        oCombo.SelectedItem = oCombo.Items.Cast<object>().First(o => o.ToString() == sItem);
        Application.DoEvents();
    }

    static void Focus(object oForm, string sTree, string sField, object oValue)
    {
        TreeList oTree = Ui.Field<TreeList>(oForm, sTree);
        TreeListNode oNode = oTree.FindNodeByFieldValue(sField, oValue);
        Assert.True(oNode != null, sTree + ": no node " + sField + " = " + oValue);
        oTree.FocusedNode = oNode;
        Application.DoEvents();
    }

    static int FocusRow(object oForm, string sView, string sField, object oValue)
    {
        GridView oView = Ui.Field<GridView>(oForm, sView);
        int iRow = oView.LocateByValue(0, oView.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().First(c => c.FieldName == sField), oValue);
        Assert.True(iRow >= 0, sView + ": no row " + sField + " = " + oValue);
        oView.FocusedRowHandle = iRow;
        Application.DoEvents();
        return iRow;
    }

    /// <summary>Ticks (1) or unticks (0) a class in frmCustomObjectClassLink's grid as its check box does.</summary>
    static void Tick(object oForm, int iClassId, int iValue)
    {
        GridView oView = Ui.Field<GridView>(oForm, "gvClasses");
        int h = FocusRow(oForm, "gvClasses", "CLASS_ID", iClassId);
        var oCol = oView.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().First(c => c.FieldName == "IS_SELECTED");
        Ui.Click(oForm, "gvClasses_CellValueChanging", new DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs(h, oCol, iValue));
        oView.SetRowCellValue(h, oCol, iValue);
    }

    /// <summary>The master list's rows as "OBJECT|GENEALOGY_STRING|GENO_KEY".</summary>
    static List<string> ListRows(frmObjectGenelogy oForm)
    {
        GridView oView = Ui.Field<GridView>(oForm, "gvCustomPropObjLink");
        return Enumerable.Range(0, oView.RowCount).Select(oView.GetDataRow)
            .Select(r => r["OBJECT"] + "|" + r["GENEALOGY_STRING"] + "|" + r["GENO_KEY"]).ToList();
    }

    [Fact]
    public void Add_TickedClassesAreLinkedToTheNodeAndListed()
    {
        int k = Seed(1);
        Shared.Tools oTools = oDb.NewTools();
        using (Ui ui = new Ui())
        {
            frmObjectGenelogy oMaster = Ui.Show(new frmObjectGenelogy("", ref oTools));
            ui.OnDialog<frmCustomObjectClassLink>(f =>
            {
                Pick(f, "cboObjectType", "Document");
                Focus(f, "xtlExplorer", "GENO_KEY", k);
                Tick(f, k, 1);
                Tick(f, k + 50, 1);
                Ui.Click(f, "btnOk_Click");
            });
            Ui.Click(oMaster, "btnAdd_Click");
            Assert.Equal($"{k}:{k},{k + 50}:{k}", Links(k, 0));
            Assert.Contains($"DOCUMENT|Documents\\ENG\\N{k}|{k}", ListRows(oMaster));
            Assert.Contains("The selected class(s) is linked/delinked to the object.", ui.Messages);
            oMaster.Close();
        }
    }
}
