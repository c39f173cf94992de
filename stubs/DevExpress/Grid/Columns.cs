// Replaces DevExpress.XtraGrid.Columns on WinForms: the column settings that the DataGridView-based
// GridView (ColumnView.cs) turns into DataGridView columns.
using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public OptionsColumn() { AllowEdit = true; AllowMove = true; AllowFocus = true; AllowSize = true; AllowIncrementalSearch = true; ShowInCustomizationForm = true; }
        public bool AllowEdit { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowFocus { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool ShowInCustomizationForm { get; set; }
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
    }

    /// <summary>A grid column: hidden (VisibleIndex -1) until Visible/VisibleIndex is set, as in the designer.</summary>
    public class GridColumn
    {
        private static int iStampNext;
        private string sCaption, sField = "";
        private bool bVisible;
        private int iVisibleIndex = -1, iWidth = 75;
        private RepositoryItem oEdit;
        internal int iStamp;
        internal ColumnView oView;

        public GridColumn() { OptionsColumn = new OptionsColumn(); OptionsFilter = new OptionsColumnFilter(); AppearanceHeader = new AppearanceObjectEx(); AppearanceCell = new AppearanceObjectEx(); MinWidth = 20; }

        public string Name { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public OptionsColumnFilter OptionsFilter { get; private set; }
        public AppearanceObjectEx AppearanceHeader { get; private set; }
        public AppearanceObjectEx AppearanceCell { get; private set; }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public ColumnView View { get { return oView; } }
        public string FieldName { get { return sField; } set { sField = value ?? ""; Changed(); } }
        public string Caption { get { return string.IsNullOrEmpty(sCaption) ? sField : sCaption; } set { sCaption = value; Changed(); } }
        public RepositoryItem ColumnEdit { get { return oEdit; } set { oEdit = value; Changed(); } }
        public int Width { get { return iWidth; } set { iWidth = value; Changed(); } }

        public bool Visible
        {
            get { return bVisible; }
            set
            {
                if (value == bVisible) return;
                if (value && iVisibleIndex < 0) { VisibleIndex = oView == null ? 0 : oView.MaxVisibleIndex() + 1; return; }
                if (!value) { VisibleIndex = -1; return; }
                bVisible = value; Changed();
            }
        }

        /// <summary>Place among the shown columns; -1 hides. A later set wins ties (it is inserted there).</summary>
        public int VisibleIndex
        {
            get { return iVisibleIndex; }
            set
            {
                iVisibleIndex = value < 0 ? -1 : value; bVisible = value >= 0; iStamp = ++iStampNext;
                if (oView != null) oView.NormalizeVisibleIndexes();
                Changed();
            }
        }

        internal void SetIndexRaw(int i) { iVisibleIndex = i; }
        private void Changed() { if (oView != null) oView.LayoutChanged(); }
        public override string ToString() { return Caption; }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        private ColumnView oView;
        public GridColumnCollection(ColumnView view) { oView = view; }
        public new void AddRange(IEnumerable<GridColumn> columns) { foreach (GridColumn c in columns) Add(c); }
        public new void Add(GridColumn column) { column.oView = oView; base.Add(column); oView.LayoutChanged(); }
        /// <summary>Column by FieldName, else by Name; null when none.</summary>
        public GridColumn this[string fieldName]
        {
            get
            {
                GridColumn c = Find(x => string.Equals(x.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
                return c ?? Find(x => x.Name == fieldName);
            }
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }

    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        private ColumnView oView;
        public GridColumnSortInfoCollection(ColumnView view) { oView = view; }
        /// <summary>
        /// Only AddRange and Clear refresh the view here; a single Add, Insert or Remove goes
        /// straight to List and leaves the rows in their old order. In DevExpress, any change to
        /// SortInfo re-sorts the view.
        /// </summary>
        public new void AddRange(IEnumerable<GridColumnSortInfo> infos) { base.AddRange(infos); oView.RefreshData(); }
        public new void Clear() { base.Clear(); oView.RefreshData(); }
    }
}
