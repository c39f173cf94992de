// Replaces DevExpress.XtraGrid.Views.Grid (GridView, its option holders and events) on WinForms. The
// behaviour lives in ColumnView.cs; GridView adds the options that the DataGridView honours
// (Editable, MultiSelect, ShowIndicator, ColumnAutoWidth, NewItemRowPosition) and stores the
// looks-only ones. GroupCount groups the rows by the first SortInfo columns (group rows: see ColumnView.cs).
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>Hit information (unused; keeps the namespace that the forms import).</summary>
    public class GridHitInfo { }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }

    public class GridOptionsBehavior { public bool Editable { get; set; } = true; }
    /// <summary>
    /// Stored only in this stub; in DevExpress these show the column filter buttons and let users
    /// drag column headers to reorder them.
    /// </summary>
    public class GridOptionsCustomization { public bool AllowFilter { get; set; } = true; public bool AllowColumnMoving { get; set; } = true; }
    public class GridOptionsDetail { public bool EnableDetailToolTip { get; set; } public bool ShowDetailTabs { get; set; } = true; }
    public class GridOptionsFilter { public bool AllowColumnMRUFilterList { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; }
    public class GridOptionsMenu { public bool EnableFooterMenu { get; set; } = true; public bool EnableGroupPanelMenu { get; set; } = true; public bool EnableColumnMenu { get; set; } = true; }
    /// <summary>
    /// Stored only in this stub; in DevExpress, true makes Tab move the focus from cell to cell.
    /// </summary>
    public class GridOptionsNavigation { public bool UseTabKey { get; set; } = true; }
    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public NewItemRowPosition NewItemRowPosition { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public class InitNewRowEventArgs : EventArgs
    {
        public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class GridView : ColumnView
    {
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        private int iGroupCount;
        public int GroupCount { get { return iGroupCount; } set { iGroupCount = value; RefreshData(); } }
        public int DetailHeight { get; set; }
        public event InitNewRowEventHandler InitNewRow;
        public event EventHandler DoubleClick;

        protected override bool IsEditable { get { return OptionsBehavior.Editable; } }
        protected override bool IsMultiSelect { get { return OptionsSelection.MultiSelect; } }
        protected override bool ShowIndicator { get { return OptionsView.ShowIndicator; } }
        protected override bool AutoWidth { get { return OptionsView.ColumnAutoWidth; } }
        protected override bool HasNewItemRow { get { return OptionsView.NewItemRowPosition != NewItemRowPosition.None && OptionsBehavior.Editable; } }
        protected override bool NewItemRowTop { get { return OptionsView.NewItemRowPosition == NewItemRowPosition.Top; } }
        protected override int GroupLevels { get { return iGroupCount; } }
        protected override void OnInitNewRow(int rowHandle) { if (InitNewRow != null) InitNewRow(this, new InitNewRowEventArgs(rowHandle)); }
        protected override void OnDoubleClick() { if (DoubleClick != null) DoubleClick(this, EventArgs.Empty); }

        public bool IsGroupRow(int rowHandle) { return IsGroup(rowHandle); }
        /// <summary>Rows directly under a group row: its subgroups, or its data rows on the last level.</summary>
        public int GetChildRowCount(int rowHandle) { return ChildCount(rowHandle); }
        public int GetChildRowHandle(int rowHandle, int childIndex) { return ChildHandle(rowHandle, childIndex); }
        public void ExpandAllGroups() { ExpandGroups(0, true); }
        public void CollapseAllGroups() { ExpandGroups(0, false); }
    }
}
