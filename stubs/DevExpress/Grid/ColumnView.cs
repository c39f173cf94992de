// Replaces DevExpress.XtraGrid.Views.Base on WinForms: BaseView/ColumnView drive the DataGridView inside
// GridControl. Rows come from the DataSource (DataTable/DataView/DataSet/IListSource/IList); a row handle
// is the index of the row in the view's own sorted list (SortInfo), the optional new-item row has
// NewItemRowHandle. The DataGridView runs in virtual mode and never edits itself: cells are edited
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

        public ColumnView() { oColumns = new GridColumnCollection(this); oSortInfo = new GridColumnSortInfoCollection(this); }

        public GridColumnCollection Columns { get { return oColumns; } }
        public GridColumnSortInfoCollection SortInfo { get { return oSortInfo; } }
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

        private bool NewRowShown { get { return HasNewItemRow && oList is DataView; } }
        private int NewRowIndex { get { return NewRowShown ? (NewItemRowTop ? 0 : oMap.Count) : -1; } }
        private int RowOf(int h) { return h == GridControl.NewItemRowHandle ? NewRowIndex : h >= 0 && h < oMap.Count ? h + (NewRowShown && NewItemRowTop ? 1 : 0) : -1; }
        private int HandleOf(int r) { return r < 0 ? GridControl.InvalidRowHandle : r == NewRowIndex ? GridControl.NewItemRowHandle : r - (NewRowShown && NewItemRowTop ? 1 : 0); }
        private bool IsDataRow(int h) { return h >= 0 && h < oMap.Count; }

        public override int RowCount { get { return oMap.Count; } }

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
            int iNew = oFocusedRow == null ? -1 : oMap.FindIndex(i => RowKey(oList[i]) == oFocusedRow);
            if (iNew < 0) iNew = bReset ? 0 : iFocused;
            bReset = false;
            if (iNew != GridControl.NewItemRowHandle || !NewRowShown)
                iNew = oMap.Count == 0 ? (NewRowShown ? GridControl.NewItemRowHandle : GridControl.InvalidRowHandle) : Math.Max(0, Math.Min(iNew, oMap.Count - 1));
            SyncGrid();
            SetFocus(iNew, false);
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

        public DataRow GetDataRow(int rowHandle)
        {
            object o = RowObject(rowHandle);
            return o is DataRowView ? ((DataRowView)o).Row : o as DataRow;
        }

        public object GetRow(int rowHandle) { return RowObject(rowHandle); }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return column == null ? null : GetValue(RowObject(rowHandle), column.FieldName);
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

        public void ClearColumnsFilter() { }
        public void BeginSort() { iSortLock++; }
        public void EndSort() { if (iSortLock > 0 && --iSortLock == 0) RefreshData(); }
        #endregion

        #region focus and selection
        public int FocusedRowHandle
        {
            get { return iFocused; }
            set { if (IsDataRow(value) || (value == GridControl.NewItemRowHandle && NewRowShown)) SetFocus(value, true); }
        }

        public GridColumn FocusedColumn
        {
            get { return oFocusedCol; }
            set { oFocusedCol = value; SyncCurrentCell(); }
        }

        public string GetFocusedDisplayText() { return GetRowCellDisplayText(iFocused, oFocusedCol ?? oShown.FirstOrDefault()); }

        public int[] GetSelectedRows()
        {
            if (!IsMultiSelect || oDgv == null || !oDgv.IsHandleCreated) return IsDataRow(iFocused) ? new[] { iFocused } : new int[0];
            return oDgv.SelectedRows.Cast<DataGridViewRow>().Select(r => HandleOf(r.Index)).Where(IsDataRow).OrderBy(h => h).ToArray();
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
                if (IsDataRow(iPrev) && BeforeLeaveRow != null) BeforeLeaveRow(this, new RowAllowEventArgs(iPrev));
                iFocused = h;
                oFocusedRow = RowKey(RowObject(h));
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
            dgv.CellMouseClick += (s, e) => { if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && RowOf(iFocused) == e.RowIndex) InDgv(() => StartEdit(e.ColumnIndex)); };
            dgv.KeyDown += (s, e) =>
            {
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
                ColumnSortOrder eOrd = o != null && o.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
                ((List<GridColumnSortInfo>)oSortInfo).Clear();
                InDgv(() => oSortInfo.AddRange(new[] { new GridColumnSortInfo(c, eOrd) }));
            };
            RefreshData();
        }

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
                oShown = oColumns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ThenByDescending(c => c.iStamp).ToList();
                foreach (GridColumn c in oShown)
                {
                    DataGridViewColumn dc = ItemOf(c).CreateColumn();
                    dc.HeaderText = c.Caption; dc.Name = c.Name;
                    dc.MinimumWidth = Math.Max(2, c.MinWidth); dc.Width = Math.Max(dc.MinimumWidth, c.Width); dc.FillWeight = Math.Max(1, c.Width);
                    GridColumnSortInfo o = oSortInfo.Find(x => x.Column == c);
                    if (o != null) dc.HeaderCell.SortGlyphDirection = o.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.Ascending;
                    oDgv.Columns.Add(dc);
                }
                if (oShown.Count > 0) oDgv.RowCount = oMap.Count + (NewRowShown ? 1 : 0);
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
