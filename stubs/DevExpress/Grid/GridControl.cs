// Replaces DevExpress.XtraGrid (GridControl and its level/view collections) on WinForms: a UserControl
// hosting a DataGridView that its MainView (a GridView, see ColumnView.cs) fills and edits.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : List<BaseView> { }
    public class GridLevelNodeCollection : List<GridLevelNode> { }

    /// <summary>Master-detail level; kept, the detail views are not shown.</summary>
    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    /// <summary>The grid's DataGridView. It is never data-bound (virtual mode), so a binding context change
    /// must not make it rebind: Mono would then reset its current cell.</summary>
    internal class GridDataGridView : DataGridView
    {
        protected override void OnBindingContextChanged(EventArgs e) { }
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        internal readonly DataGridView oDgv;
        internal int iUpdate;
        private BaseView oMain;
        private object oSource;
        private string sMember = "";

        public GridControl()
        {
            oDgv = new GridDataGridView
            {
                Dock = DockStyle.Fill, VirtualMode = true, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = SystemColors.Window,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize, RowHeadersWidth = 24, StandardTab = true
            };
            oDgv.Click += (s, e) => OnClick(e);
            oDgv.MouseDoubleClick += (s, e) => OnDoubleClick(e);
            Controls.Add(oDgv);
        }

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public GridLevelNode LevelTree { get; } = new GridLevelNode();

        public BaseView MainView
        {
            get { return oMain; }
            set { oMain = value; if (value != null) { value.oGrid = this; AttachView(); } }
        }
        /// <summary>
        /// FocusedView always returns the main view here, because detail views are never shown. In
        /// DevExpress it can be an opened detail view.
        /// </summary>
        public BaseView FocusedView { get { return oMain; } }
        public BaseView DefaultView { get { return oMain; } }

        internal void AttachView() { if (oMain != null) { oMain.Attach(oDgv); oMain.SetDataSource(oSource, sMember); } }

        public object DataSource
        {
            get { return oSource; }
            set { oSource = value; if (oMain != null) oMain.SetDataSource(value, sMember); }
        }
        public string DataMember
        {
            get { return sMember; }
            set { sMember = value ?? ""; if (oMain != null) oMain.SetDataSource(oSource, sMember); }
        }

        /// <summary>
        /// Both bodies are empty in this stub, so changes made between the two calls take effect at
        /// once. In DevExpress, such changes wait until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { iUpdate++; }
        public void EndUpdate() { if (iUpdate > 0 && --iUpdate == 0 && oMain is ColumnView) ((ColumnView)oMain).EndUpdate(); }
        public void RefreshDataSource() { if (oMain is ColumnView) ((ColumnView)oMain).RefreshData(); }

        protected override void OnLeave(EventArgs e) { if (oMain is ColumnView) ((ColumnView)oMain).LeaveGrid(); base.OnLeave(e); }
    }
}
