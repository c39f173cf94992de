// Replaces DevExpress.XtraGrid.Views.Base on WinForms: BaseView/ColumnView drive the DataGridView inside
// GridControl. Rows come from the DataSource (DataTable/DataView/DataSet/IListSource/IList); a row handle
// is the index of the row in the view's own sorted list (SortInfo), the optional new-item row has
// NewItemRowHandle. With grouping (GridView.GroupCount: the first SortInfo columns) group rows get
// handles -1, -2, ... in display order and show "Caption: value" across the row; oRows maps the
// DataGridView rows to the handles of the rows that are not hidden in collapsed groups. The DataGridView runs in virtual mode and never edits itself: cells are edited
// through the column's RepositoryItem (see the hook notes in Editors/Repository.cs) and the value is
// written into the DataRow (or list item), raising CellValueChanging/CellValueChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class RowAllowEventArgs : EventArgs
    {
        public RowAllowEventArgs(int rowHandle) { RowHandle = rowHandle; Allow = true; }
        public int RowHandle { get; private set; }
        public bool Allow { get; set; }
    }
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);

    public class BaseView : Component, ISupportInitialize
    {
        internal GridControl oGrid;
        protected int iInit;
        public string Name { get; set; }
        public GridControl GridControl { get { return oGrid; } set { oGrid = value; } }
        public virtual int RowCount { get { return 0; } }
        public virtual bool PostEditor() { return true; }
        public void BeginInit() { iInit++; }
        public void EndInit() { if (iInit > 0 && --iInit == 0) LayoutChanged(); }
        public virtual void LayoutChanged() { }
        internal virtual void Attach(DataGridView dgv) { }
        internal virtual void SetDataSource(object oSource, string sMember) { }
    }

    public class ColumnView : BaseView
    {
        private GridColumnCollection oColumns;
        private GridColumnSortInfoCollection oSortInfo;
        private IList oList;
        private PropertyDescriptorCollection oProps;
        private List<int> oMap = new List<int>();
        private List<GridColumn> oShown = new List<GridColumn>();
        private DataGridView oDgv;
        private int iFocused = GridControl.InvalidRowHandle, iEditRow, iPendRow, iSortLock;
        private GridColumn oFocusedCol, oEditCol, oPendCol;
        private object vPend;
        private bool bPend, bSync, bDirty, bPosted, bReset;
        private int iInDgv;
        private string sLastSel;
        private DataRow oNewRow;
        private object oFocusedRow;
        private BaseEdit oEditor;
        private readonly RepositoryItemTextEdit oDefText = new RepositoryItemTextEdit();
        private readonly RepositoryItemCheckEdit oDefCheck = new RepositoryItemCheckEdit();
        private List<int> oRows = new List<int>();
        private List<GroupNode> oGroups = new List<GroupNode>();
        private List<GridColumn> oGrpCols = new List<GridColumn>();
        private readonly HashSet<string> oOpen = new HashSet<string>();
        private Font oBold;

        /// <summary>A group row: its level, data handles iFirst..iLast, key (values down from the top) and state.</summary>
        private class GroupNode
        {
            public int iHandle, iLevel, iFirst, iLast;
            public string sKey;
            public bool bExpanded;
            public GroupNode oParent;
            public List<GroupNode> oSubs = new List<GroupNode>();
        }

        public ColumnView() { oColumns = new GridColumnCollection(this); oSortInfo = new GridColumnSortInfoCollection(this); }

        public GridColumnCollection Columns { get { return oColumns; } }
        public GridColumnSortInfoCollection SortInfo { get { return oSortInfo; } }
        /// <summary>
        /// A stored flag only: nothing in this stub reads it, so turning it on or off changes no
        /// rows, unlike DevExpress, where it switches the view's active filter on or off.
        /// </summary>
        public bool ActiveFilterEnabled { get; set; }
        public BaseEdit ActiveEditor { get { return oEditor; } }
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event InvalidValueExceptionEventHandler InvalidValueException;
        public event SelectionChangedEventHandler SelectionChanged;
        public event RowAllowEventHandler BeforeLeaveRow;

        // Options a derived view (GridView) supplies.
        protected virtual bool IsEditable { get { return true; } }
        protected virtual bool IsMultiSelect { get { return false; } }
        protected virtual bool ShowIndicator { get { return true; } }
        protected virtual bool AutoWidth { get { return true; } }
        protected virtual bool NewItemRowTop { get { return false; } }
        protected virtual bool HasNewItemRow { get { return false; } }
        protected virtual void OnInitNewRow(int rowHandle) { }
        protected virtual void OnDoubleClick() { }

        /// <summary>
        /// The new-item row is offered only when the bound list is a DataView (new rows come from
        /// its Table.NewRow). Other lists never get one, unlike DevExpress, whose new-item row also
        /// works with other bindable lists that allow adding items.
        /// </summary>
        private bool NewRowShown { get { return HasNewItemRow && oList is DataView; } }
        protected virtual int GroupLevels { get { return 0; } }
        private int RowOf(int h) { return oRows.IndexOf(h); }
        private int HandleOf(int r) { return r >= 0 && r < oRows.Count ? oRows[r] : GridControl.InvalidRowHandle; }
        private bool IsDataRow(int h) { return h >= 0 && h < oMap.Count; }
        internal bool IsGroup(int h) { return h < 0 && h >= -oGroups.Count; }
        private GroupNode GroupOf(int h) { return IsGroup(h) ? oGroups[-h - 1] : null; }

        /// <summary>Rows shown: group and data rows not hidden in collapsed groups (the new-item row not counted).</summary>
        public override int RowCount { get { return oRows.Count(h => h != GridControl.NewItemRowHandle); } }

        #region data
        internal override void SetDataSource(object oSource, string sMember)
        {
            CloseEditor(false);
            IBindingList oBl = oList as IBindingList;
            if (oBl != null) oBl.ListChanged -= List_Changed;
            DataSet oDs = oSource as DataSet;
            if (oDs != null) oSource = string.IsNullOrEmpty(sMember) ? (oDs.Tables.Count > 0 ? oDs.Tables[0] : null) : oDs.Tables[sMember];
            IListSource oLs = oSource as IListSource;
            oList = oLs != null ? oLs.GetList() : oSource as IList;
            oProps = oList != null ? ListBindingHelper.GetListItemProperties(oList) : null;
            oBl = oList as IBindingList;
            if (oBl != null) oBl.ListChanged += List_Changed;
            oNewRow = null; oFocusedRow = null;
            if (oColumns.Count == 0 && oProps != null)
                foreach (PropertyDescriptor pd in oProps) oColumns.Add(new GridColumn { FieldName = pd.Name, Name = "col" + pd.Name, VisibleIndex = oColumns.Count });
            bReset = true;
            RefreshData();
        }

        private void List_Changed(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) { if (oDgv != null) oDgv.Invalidate(); return; }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                oProps = ListBindingHelper.GetListItemProperties(oList);
            RefreshData();
        }

        /// <summary>Rebuilds the handle list (sorting) and the DataGridView rows; keeps the focused handle when it still exists.</summary>
        public void RefreshData()
        {
            if (iSortLock > 0 || (oGrid != null && oGrid.iUpdate > 0)) { bDirty = true; return; }
            bDirty = false;
            if (oEditor != null && iEditRow != GridControl.NewItemRowHandle) CloseEditor(false);
            string sGrp = IsGroup(iFocused) && !bReset ? GroupOf(iFocused).sKey : null;
            if (bReset) oOpen.Clear();
            oMap = new List<int>();
            if (oList != null) for (int i = 0; i < oList.Count; i++) oMap.Add(i);
            List<GridColumnSortInfo> oSorts = oSortInfo.Where(s => s.Column != null && s.SortOrder != ColumnSortOrder.None).ToList();
            if (oSorts.Count > 0)
                oMap = oMap.OrderBy(i => i, Comparer<int>.Create((a, b) =>
                {
                    foreach (GridColumnSortInfo s in oSorts)
                    {
                        int c = CompareValues(GetValue(oList[a], s.Column.FieldName), GetValue(oList[b], s.Column.FieldName));
                        if (c != 0) return s.SortOrder == ColumnSortOrder.Descending ? -c : c;
                    }
                    return a.CompareTo(b);
                })).ToList();
            oGrpCols = oSorts.Take(Math.Min(GroupLevels, oSorts.Count)).Select(s => s.Column).ToList();
            oGroups = new List<GroupNode>();
            if (oGrpCols.Count > 0) AddGroups(null, 0, oMap.Count - 1);
            GroupNode oG = sGrp == null ? null : oGroups.Find(g => g.sKey == sGrp);
            int iNew = oFocusedRow == null ? -1 : oMap.FindIndex(i => RowKey(oList[i]) == oFocusedRow);
            if (iNew < 0) iNew = bReset ? (oGroups.Count > 0 ? -1 : 0) : oG != null ? oG.iHandle : sGrp != null ? 0 : iFocused;
            bReset = false;
            if (!IsGroup(iNew) && (iNew != GridControl.NewItemRowHandle || !NewRowShown))
                iNew = oMap.Count == 0 ? (NewRowShown ? GridControl.NewItemRowHandle : GridControl.InvalidRowHandle) : Math.Max(0, Math.Min(iNew, oMap.Count - 1));
            iNew = VisibleOf(iNew);
            SyncGrid();
            SetFocus(iNew, false);
        }

        /// <summary>Group rows of one level over data handles iFirst..iLast (pre-order, so handles follow the display order).</summary>
        private void AddGroups(GroupNode oParent, int iFirst, int iLast)
        {
            int iLevel = oParent == null ? 0 : oParent.iLevel + 1;
            string sField = oGrpCols[iLevel].FieldName;
            for (int i = iFirst; i <= iLast; )
            {
                object v = GetValue(oList[oMap[i]], sField);
                int j = i;
                while (j < iLast && CompareValues(GetValue(oList[oMap[j + 1]], sField), v) == 0) j++;
                GroupNode g = new GroupNode { iHandle = -oGroups.Count - 1, iLevel = iLevel, iFirst = i, iLast = j, oParent = oParent, sKey = (oParent == null ? "" : oParent.sKey) + "\n" + Convert.ToString(v) };
                g.bExpanded = oOpen.Contains(g.sKey);
                oGroups.Add(g);
                if (oParent != null) oParent.oSubs.Add(g);
                if (iLevel + 1 < oGrpCols.Count) AddGroups(g, i, j);
                i = j + 1;
            }
        }

        /// <summary>The DataGridView rows: the new-item row and the group/data rows not inside collapsed groups.</summary>
        private void BuildRows()
        {
            oRows = new List<int>();
            if (NewRowShown && NewItemRowTop) oRows.Add(GridControl.NewItemRowHandle);
            if (oGroups.Count == 0) oRows.AddRange(Enumerable.Range(0, oMap.Count));
            foreach (GroupNode g in oGroups.Where(x => x.oParent == null)) AddShown(g);
            if (NewRowShown && !NewItemRowTop) oRows.Add(GridControl.NewItemRowHandle);
        }

        private void AddShown(GroupNode g)
        {
            oRows.Add(g.iHandle);
            if (!g.bExpanded) return;
            if (g.oSubs.Count > 0) foreach (GroupNode x in g.oSubs) AddShown(x);
            else oRows.AddRange(Enumerable.Range(g.iFirst, g.iLast - g.iFirst + 1));
        }

        /// <summary>The groups holding a row, from its parent up.</summary>
        private IEnumerable<GroupNode> Parents(int h)
        {
            for (GroupNode g = IsGroup(h) ? GroupOf(h).oParent : oGroups.Find(x => x.oSubs.Count == 0 && x.iFirst <= h && h <= x.iLast); g != null; g = g.oParent) yield return g;
        }

        /// <summary>The row itself, or the outermost collapsed group that hides it.</summary>
        private int VisibleOf(int h) { GroupNode g = Parents(h).LastOrDefault(x => !x.bExpanded); return g == null ? h : g.iHandle; }

        /// <summary>Expands (or collapses) the group rows (all when iHandle is 0); a row hidden by it passes the focus to its group.</summary>
        internal void ExpandGroups(int iHandle, bool bOpen)
        {
            foreach (GroupNode g in oGroups.Where(x => iHandle == 0 || x.iHandle == iHandle)) { g.bExpanded = bOpen; if (bOpen) oOpen.Add(g.sKey); else oOpen.Remove(g.sKey); }
            SyncGrid();
            if (VisibleOf(iFocused) != iFocused) SetFocus(VisibleOf(iFocused), false);
        }

        internal int ChildCount(int h) { GroupNode g = GroupOf(h); return g == null ? 0 : g.oSubs.Count > 0 ? g.oSubs.Count : g.iLast - g.iFirst + 1; }

        internal int ChildHandle(int h, int i)
        {
            GroupNode g = GroupOf(h);
            if (g == null || i < 0 || i >= ChildCount(h)) return GridControl.InvalidRowHandle;
            return g.oSubs.Count > 0 ? g.oSubs[i].iHandle : g.iFirst + i;
        }

        private static int CompareValues(object a, object b)
        {
            bool bNa = a == null || a is DBNull, bNb = b == null || b is DBNull;
            if (bNa || bNb) return bNa == bNb ? 0 : bNa ? -1 : 1;
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        private static object RowKey(object o) { return o is DataRowView ? ((DataRowView)o).Row : o; }

        private object RowObject(int h)
        {
            if (h == GridControl.NewItemRowHandle) return oNewRow;
            return IsDataRow(h) ? oList[oMap[h]] : null;
        }

        private object GetValue(object oRow, string sField)
        {
            DataRowView drv = oRow as DataRowView;
            DataRow dr = drv != null ? drv.Row : oRow as DataRow;
            if (dr != null) return dr.Table.Columns.Contains(sField) && dr.RowState != DataRowState.Deleted ? dr[sField] : null;
            PropertyDescriptor pd = oRow != null && oProps != null ? oProps.Find(sField, true) : null;
            return pd != null ? pd.GetValue(oRow) : null;
        }

        private Type FieldType(GridColumn col)
        {
            PropertyDescriptor pd = oProps != null ? oProps.Find(col.FieldName, true) : null;
            return pd != null ? pd.PropertyType : typeof(object);
        }

        private RepositoryItem ItemOf(GridColumn col)
        {
            return col.ColumnEdit ?? (FieldType(col) == typeof(bool) ? (RepositoryItem)oDefCheck : oDefText);
        }

        /// <summary>The row's DataRow; for a group row the first data row in the group (as GetRow).</summary>
        public DataRow GetDataRow(int rowHandle)
        {
            object o = GetRow(rowHandle);
            return o is DataRowView ? ((DataRowView)o).Row : o as DataRow;
        }

        /// <summary>
        /// For a group row this gives the first data row of the group, unlike DevExpress, where
        /// GetRow (and so GetDataRow) returns null for a group row handle.
        /// </summary>
        public object GetRow(int rowHandle) { return RowObject(IsGroup(rowHandle) ? GroupOf(rowHandle).iFirst : rowHandle); }

        /// <summary>A cell's value; for a group row the value of its group column (or an outer one), else null.</summary>
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            GroupNode g = GroupOf(rowHandle);
            if (g != null && !(oGrpCols.IndexOf(column) >= 0 && oGrpCols.IndexOf(column) <= g.iLevel)) return null;
            return column == null ? null : GetValue(GetRow(rowHandle), column.FieldName);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return column == null ? "" : Convert.ToString(ItemOf(column).GetDisplayValue(GetRowCellValue(rowHandle, column)));
        }

        /// <summary>Writes the value into the row (converted to the field type) and raises CellValueChanged.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column == null) return;
            object oRow = RowObject(rowHandle);
            if (oRow == null) return;
            DataRowView drv = oRow as DataRowView;
            DataRow dr = drv != null ? drv.Row : oRow as DataRow;
            if (dr != null) dr[column.FieldName] = RepositoryItem.ConvertValue(value, dr.Table.Columns[column.FieldName].DataType);
            else { PropertyDescriptor pd = oProps.Find(column.FieldName, true); if (pd != null) pd.SetValue(oRow, RepositoryItem.ConvertValue(value, pd.PropertyType)); }
            if (oDgv != null) oDgv.Invalidate();
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            for (int h = Math.Max(0, startRowHandle); h < oMap.Count; h++)
                if (RepositoryItem.SameValue(GetRowCellValue(h, column), value)) return h;
            return GridControl.InvalidRowHandle;
        }

        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            for (int h = Math.Max(0, startRowHandle); h < oMap.Count; h++)
                if (GetRowCellDisplayText(h, column) == text) return h;
            return GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// Empty in this stub, which has no column filtering, so the call changes nothing. In
        /// DevExpress it clears the filter conditions of every column.
        /// </summary>
        public void ClearColumnsFilter() { }
        public void BeginSort() { iSortLock++; }
        public void EndSort() { if (iSortLock > 0 && --iSortLock == 0) RefreshData(); }
        #endregion

        #region focus and selection
        public int FocusedRowHandle
        {
            get { return iFocused; }
            set
            {
                if (!IsDataRow(value) && !IsGroup(value) && !(value == GridControl.NewItemRowHandle && NewRowShown)) return;
                foreach (GroupNode g in Parents(value).Where(x => !x.bExpanded).ToList()) ExpandGroups(g.iHandle, true);
                SetFocus(value, true);
            }
        }

        public GridColumn FocusedColumn
        {
            get { return oFocusedCol; }
            set { oFocusedCol = value; SyncCurrentCell(); }
        }

        public string GetFocusedDisplayText() { return GetRowCellDisplayText(iFocused, oFocusedCol ?? oShown.FirstOrDefault()); }

        public int[] GetSelectedRows()
        {
            if (!IsMultiSelect || oDgv == null || !oDgv.IsHandleCreated) return IsDataRow(iFocused) || IsGroup(iFocused) ? new[] { iFocused } : new int[0];
            return oDgv.SelectedRows.Cast<DataGridViewRow>().Select(r => HandleOf(r.Index)).Where(h => IsDataRow(h) || IsGroup(h)).OrderBy(h => h).ToArray();
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public void ClearSelection() { if (oDgv != null && IsMultiSelect) oDgv.ClearSelection(); }

        public void SelectRow(int rowHandle)
        {
            if (!IsMultiSelect) { FocusedRowHandle = rowHandle; return; }
            int r = RowOf(rowHandle);
            if (oDgv != null && r >= 0 && r < oDgv.RowCount) oDgv.Rows[r].Selected = true;
        }

        /// <summary>Moves the focus: posts the editor, raises BeforeLeaveRow, adds a finished new row, raises FocusedRowChanged.</summary>
        private void SetFocus(int h, bool bSyncGrid)
        {
            int iPrev = iFocused;
            if (h != iPrev)
            {
                CloseEditor(true);
                // Allow in the event arguments is never read after the handlers run, so the focus
                // moves on even when a handler sets it to false. In DevExpress, Allow = false
                // keeps the focus on the previous row.
                if ((IsDataRow(iPrev) || IsGroup(iPrev)) && BeforeLeaveRow != null) BeforeLeaveRow(this, new RowAllowEventArgs(iPrev));
                iFocused = h;
                oFocusedRow = RowKey(RowObject(h));   // null for a group row
                if (iPrev == GridControl.NewItemRowHandle && oNewRow != null) CommitNewRow();
            }
            SyncCurrentCell();
            if (h != iPrev && FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(iPrev, h));
        }

        private void CommitNewRow()
        {
            DataRow dr = oNewRow;
            oNewRow = null;
            if (dr == null) return;
            try { dr.Table.Rows.Add(dr); }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Grid", MessageBoxButtons.OK, MessageBoxIcon.Warning); RefreshData(); }
        }

        private void SyncCurrentCell()
        {
            if (oDgv == null || oShown.Count == 0) return;
            int r = RowOf(iFocused), c = Math.Max(0, oShown.IndexOf(oFocusedCol));
            bool bSame = r < 0 ? oDgv.CurrentCell == null : oDgv.CurrentCell != null && oDgv.CurrentCell.RowIndex == r && oDgv.CurrentCell.ColumnIndex == c;
            if (bSame) return;
            if (iInDgv > 0 && oDgv.IsHandleCreated) { oDgv.BeginInvoke((Action)SyncCurrentCell); return; }
            bSync = true;
            try
            {
                if (r < 0 || r >= oDgv.RowCount) oDgv.CurrentCell = null;
                else if (oDgv.CurrentCell == null || oDgv.CurrentCell.RowIndex != r || oDgv.CurrentCell.ColumnIndex != c) oDgv.CurrentCell = oDgv.Rows[r].Cells[c];
            }
            catch (Exception) { }
            finally { bSync = false; }
        }
        #endregion

        #region editing
        public override bool PostEditor()
        {
            if (bPend) { bPend = false; SetRowCellValue(iPendRow, oPendCol, vPend); }
            if (oEditor == null || !oEditor.IsModified) return true;
            object v;
            try { v = oEditor.EditValue; }
            catch (Exception ex)
            {
                InvalidValueExceptionEventArgs e = new InvalidValueExceptionEventArgs(ex.Message, ex, oEditor.Text);
                if (InvalidValueException != null) InvalidValueException(this, e);
                if (e.ExceptionMode == ExceptionMode.ThrowException) throw;
                if (e.ExceptionMode == ExceptionMode.DisplayError) { MessageBox.Show(e.ErrorText, "Grid", MessageBoxButtons.OK, MessageBoxIcon.Error); return false; }
                if (e.ExceptionMode == ExceptionMode.Ignore) { oEditor.SetValueSilently(GetRowCellValue(iEditRow, oEditCol)); oEditor.IsModified = false; }
                return false;
            }
            oEditor.IsModified = false;
            SetRowCellValue(iEditRow, oEditCol, v);
            return true;
        }

        /// <summary>Posts (when asked) and removes the active editor; false when an invalid value keeps it open.</summary>
        public bool CloseEditor(bool bPost)
        {
            if (bPost && !PostEditor() && oEditor != null && oEditor.IsModified) return false;
            bPend = false;
            BaseEdit oEd = oEditor;
            if (oEd == null) return true;
            oEditor = null;
            oEd.Properties.EditValueChanged -= Editor_ValueChanged;
            if (oEd.Parent != null) oEd.Parent.Controls.Remove(oEd);
            oEd.Dispose();
            if (oDgv != null) { oDgv.Invalidate(); if (oDgv.IsHandleCreated) oDgv.Focus(); }
            return true;
        }

        private bool CanEdit(GridColumn col) { return IsEditable && col.OptionsColumn.AllowEdit; }

        private bool EnsureNewRow(int h)
        {
            if (h != GridControl.NewItemRowHandle) return IsDataRow(h);
            if (oNewRow != null) return true;
            oNewRow = ((DataView)oList).Table.NewRow();
            OnInitNewRow(h);
            return true;
        }

        /// <summary>A click (or key) on a cell: raises the item's Click, then toggles a check box or opens the editor.</summary>
        private void StartEdit(int iCol)
        {
            if (iCol < 0 || iCol >= oShown.Count) return;
            GridColumn col = oShown[iCol];
            int h = iFocused;
            if (!CanEdit(col) || (!IsDataRow(h) && h != GridControl.NewItemRowHandle)) return;
            CloseEditor(true);
            RepositoryItem oItem = ItemOf(col);
            bool bRo = col.OptionsColumn.ReadOnly || oItem.ReadOnly;
            object vOld = GetRowCellValue(h, col);
            oItem.RaiseClick(this);
            if (bRo || !EnsureNewRow(h)) return;
            RepositoryItemCheckEdit oChk = oItem as RepositoryItemCheckEdit;
            if (oChk != null)
            {
                object vNew = oChk.Toggle(this, vOld, FieldType(col));
                if (RepositoryItem.SameValue(vNew, vOld)) return;
                bPend = true; iPendRow = h; oPendCol = col; vPend = vNew;
                if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(h, col, vNew));
                PostEditor();
                return;
            }
            Rectangle rc = oDgv.GetCellDisplayRectangle(iCol, RowOf(h), false);
            if (rc.Width <= 0 || rc.Height <= 0) return;
            oEditor = oItem.CreateEditor(GetRowCellValue(h, col), FieldType(col));
            iEditRow = h; oEditCol = col;
            oEditor.Bounds = rc;
            oEditor.Finished += (s, e) => { BaseEdit oEd = (BaseEdit)s; if (oEd == oEditor) CloseEditor(!oEd.Cancelled); };
            oEditor.Leave += (s, e) => { BaseEdit oEd = (BaseEdit)s; if (oEd == oEditor && !oEd.bInButton && oDgv.IsHandleCreated) oDgv.BeginInvoke((Action)(() => { if (oEd == oEditor) CloseEditor(true); })); };
            oItem.EditValueChanged += Editor_ValueChanged;
            rc.Offset(oDgv.Location);
            oGrid.Controls.Add(oEditor);
            oEditor.BringToFront();
            oEditor.Focus();
        }

        private void Editor_ValueChanged(object sender, EventArgs e)
        {
            if (sender != oEditor || oEditor == null || CellValueChanging == null) return;
            object v;
            try { v = oEditor.EditValue; } catch (Exception) { v = oEditor.Text; }
            CellValueChanging(this, new CellValueChangedEventArgs(iEditRow, oEditCol, v));
        }
        #endregion

        #region DataGridView
        internal override void Attach(DataGridView dgv)
        {
            if (oDgv == dgv) return;
            oDgv = dgv;
            dgv.CellValueNeeded += (s, e) =>
            {
                try { GridColumn c = oShown[e.ColumnIndex]; e.Value = ItemOf(c).GetDisplayValue(GetRowCellValue(HandleOf(e.RowIndex), c)); }
                catch (Exception) { e.Value = null; }
            };
            dgv.CurrentCellChanged += (s, e) =>
            {
                if (bSync || dgv.CurrentCell == null || dgv.CurrentCell.ColumnIndex >= oShown.Count) return;
                oFocusedCol = oShown[dgv.CurrentCell.ColumnIndex];
                int h = HandleOf(dgv.CurrentCell.RowIndex);
                if (h != iFocused) InDgv(() => SetFocus(h, false));
            };
            dgv.SelectionChanged += (s, e) =>
            {
                string sSel = string.Join(",", GetSelectedRows());
                if (bSync || sSel == sLastSel) return;
                sLastSel = sSel;
                if (SelectionChanged != null) InDgv(() => SelectionChanged(this, new SelectionChangedEventArgs()));
            };
            dgv.CellMouseClick += (s, e) =>
            {
                GroupNode g = e.RowIndex >= 0 && e.ColumnIndex >= 0 ? GroupOf(HandleOf(e.RowIndex)) : null;
                int x = g == null ? 0 : dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).X + e.X - GroupTextX(g);
                if (g != null && e.Button == MouseButtons.Left && x >= 0 && x < 20) InDgv(() => ExpandGroups(g.iHandle, !g.bExpanded));
                else if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && RowOf(iFocused) == e.RowIndex) InDgv(() => StartEdit(e.ColumnIndex));
            };
            dgv.CellMouseDoubleClick += (s, e) =>
            {
                GroupNode g = e.RowIndex >= 0 ? GroupOf(HandleOf(e.RowIndex)) : null;
                int x = g == null || e.ColumnIndex < 0 ? 99 : dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).X + e.X - GroupTextX(g);
                if (g != null && e.Button == MouseButtons.Left && (x < 0 || x >= 20)) InDgv(() => ExpandGroups(g.iHandle, !g.bExpanded));
            };
            dgv.CellPainting += (s, e) =>
            {
                GroupNode g = e.RowIndex >= 0 && e.ColumnIndex >= 0 ? GroupOf(HandleOf(e.RowIndex)) : null;
                if (g == null) return;
                bool bSel = (e.State & DataGridViewElementStates.Selected) != 0;
                using (SolidBrush oBr = new SolidBrush(bSel ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor)) e.Graphics.FillRectangle(oBr, e.CellBounds);
                using (Pen oPen = new Pen(dgv.GridColor)) e.Graphics.DrawLine(oPen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                if (oBold == null) oBold = new Font(dgv.Font, FontStyle.Bold);
                GridColumn c = oGrpCols[g.iLevel];
                string sText = (g.bExpanded ? "[-] " : "[+] ") + c.Caption + ": " + Convert.ToString(ItemOf(c).GetDisplayValue(GetRowCellValue(g.iHandle, c)));
                Rectangle rc = new Rectangle(GroupTextX(g), e.CellBounds.Y, 4000, e.CellBounds.Height);
                e.Graphics.SetClip(e.CellBounds);
                TextRenderer.DrawText(e.Graphics, sText, oBold, rc, bSel ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
                e.Graphics.ResetClip();
                e.Handled = true;
            };
            dgv.KeyDown += (s, e) =>
            {
                GroupNode g = GroupOf(iFocused);
                bool bOpen = e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus || e.KeyCode == Keys.Right;
                if (g != null && (bOpen || e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Left))
                {
                    e.Handled = true;
                    InDgv(() => ExpandGroups(g.iHandle, bOpen));
                    return;
                }
                if (dgv.CurrentCell == null || !(e.KeyCode == Keys.F2 || e.KeyCode == Keys.Space)) return;
                e.Handled = true;
                InDgv(() => StartEdit(dgv.CurrentCell.ColumnIndex));
            };
            dgv.MouseDoubleClick += (s, e) => OnDoubleClick();
            dgv.Scroll += (s, e) => CloseEditor(true);
            dgv.ColumnWidthChanged += (s, e) => { if (!bSync) CloseEditor(true); };
            dgv.DataError += (s, e) => e.ThrowException = false;
            dgv.ColumnHeaderMouseClick += (s, e) =>
            {
                GridColumn c = oShown[e.ColumnIndex];
                if (e.Button != MouseButtons.Left || c.OptionsColumn.AllowSort == DevExpress.Utils.DefaultBoolean.False) return;
                GridColumnSortInfo o = oSortInfo.Find(x => x.Column == c);
                // A plain left click sorts by this column, toggling Ascending and Descending, and
                // drops every other non-group sort column. Shift is not checked, unlike
                // DevExpress, where Shift+click adds the column to the existing sorting.
                ColumnSortOrder eOrd = o != null && o.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
                int iKeep = Math.Min(GroupLevels, oSortInfo.Count);   // the group columns keep their sorting
                ((List<GridColumnSortInfo>)oSortInfo).RemoveRange(iKeep, oSortInfo.Count - iKeep);
                InDgv(() => oSortInfo.AddRange(new[] { new GridColumnSortInfo(c, eOrd) }));
            };
            RefreshData();
        }

        /// <summary>Left edge of a group row's text ([+]/[-] first), indented by its level.</summary>
        private int GroupTextX(GroupNode g) { return (oDgv.RowHeadersVisible ? oDgv.RowHeadersWidth : 0) - oDgv.HorizontalScrollingOffset + 4 + g.iLevel * 16; }

        /// <summary>Runs a DataGridView event's work; grid rebuilds it causes are posted to run after the event.</summary>
        private void InDgv(Action a) { iInDgv++; try { a(); } finally { iInDgv--; } }

        internal int MaxVisibleIndex() { return oColumns.Count == 0 ? -1 : oColumns.Max(c => c.VisibleIndex); }

        /// <summary>Shown columns renumbered 0..n-1 in order (ties: the later set first).</summary>
        internal void NormalizeVisibleIndexes()
        {
            if (iInit > 0) return;
            int i = 0;
            foreach (GridColumn c in oColumns.Where(x => x.VisibleIndex >= 0).OrderBy(x => x.VisibleIndex).ThenByDescending(x => x.iStamp).ToList()) c.SetIndexRaw(i++);
        }

        public override void LayoutChanged() { if (iInit == 0) SyncGrid(); }

        /// <summary>Rebuilds the DataGridView columns and row count from the view.</summary>
        private void SyncGrid()
        {
            BuildRows();
            if (oDgv == null || iInit > 0) return;
            if (iInDgv > 0 && oDgv.IsHandleCreated)
            {
                if (!bPosted) { bPosted = true; oDgv.BeginInvoke((Action)(() => { bPosted = false; SyncGrid(); })); }
                return;
            }
            bSync = true;
            try
            {
                CloseEditor(false);
                oDgv.MultiSelect = IsMultiSelect;
                oDgv.RowHeadersVisible = ShowIndicator;
                oDgv.AutoSizeColumnsMode = AutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                oDgv.RowCount = 0;
                oDgv.Columns.Clear();
                oShown = oColumns.Where(c => c.Visible && !oGrpCols.Contains(c)).OrderBy(c => c.VisibleIndex).ThenByDescending(c => c.iStamp).ToList();
                foreach (GridColumn c in oShown)
                {
                    DataGridViewColumn dc = ItemOf(c).CreateColumn();
                    dc.HeaderText = c.Caption; dc.Name = c.Name;
                    dc.MinimumWidth = Math.Max(2, c.MinWidth); dc.Width = Math.Max(dc.MinimumWidth, c.Width); dc.FillWeight = Math.Max(1, c.Width);
                    GridColumnSortInfo o = oSortInfo.Find(x => x.Column == c);
                    if (o != null) dc.HeaderCell.SortGlyphDirection = o.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.Ascending;
                    oDgv.Columns.Add(dc);
                }
                if (oShown.Count > 0) oDgv.RowCount = oRows.Count;
            }
            finally { bSync = false; }
            SyncCurrentCell();
            oDgv.Invalidate();
        }

        internal void EndUpdate() { if (bDirty) RefreshData(); else if (oDgv != null) oDgv.Invalidate(); }
        internal void LeaveGrid() { CloseEditor(true); if (oNewRow != null && iFocused == GridControl.NewItemRowHandle) CommitNewRow(); }
        #endregion
    }
}
