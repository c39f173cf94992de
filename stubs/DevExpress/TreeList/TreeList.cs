// Replaces DevExpress XtraTreeList (namespace DevExpress.XtraTreeList: the TreeList control, its options, selection
// and events) on WinForms controls. The TreeList is a UserControl hosting a read-only, virtual-mode DataGridView
// that shows the expanded nodes as rows: column 0 draws the indentation, the +/- glyph (click it, or press
// Left/Right/+/-) and the SelectImageList image; the other columns are the visible TreeListColumns. Cells are
// edited through the RepositoryItem hook (see Editors/Repository.cs): check edits toggle on click or space,
// other items open their BaseEdit over the cell. Nodes come from a DataView/DataTable (KeyFieldName /
// ParentFieldName; rows whose parent is not found are roots) or from AppendNode. Work started by the user in the
// grid (focus, clicks, keys) is posted with BeginInvoke, so user handlers never run inside the grid's own events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Stands in for the DevExpress tree control on a DataGridView: the menu and print option flags
    /// are stored without effect, and column headers never sort the nodes.
    /// </summary>
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; private set; }
    }

    /// <summary>CellValueChanging carries the new value before it is written; CellValueChanged after.</summary>
    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(TreeListColumn oldColumn, TreeListColumn column) { OldColumn = oldColumn; Column = column; }
        public TreeListColumn OldColumn { get; private set; }
        public TreeListColumn Column { get; private set; }
    }

    /// <summary>Base of the option groups: a change calls back the TreeList.</summary>
    public class TreeListOptionsBase
    {
        internal Action oChanged;
        protected void Set(ref bool bField, bool bValue) { if (bField != bValue) { bField = bValue; if (oChanged != null) oChanged(); } }
    }

    /// <summary>Editable works (false: no cell is edited); PopulateServiceColumns is kept only.</summary>
    public class TreeListOptionsBehavior : TreeListOptionsBase
    {
        bool bEditable = true;
        public bool Editable { get { return bEditable; } set { Set(ref bEditable, value); } }
        public bool PopulateServiceColumns { get; set; }
    }

    public class TreeListOptionsMenu
    {
        /// <summary>
        /// Nothing in this TreeList reads these two flags, and no column or footer context menu is
        /// shown at all, unlike DevExpress, where they turn the column header and footer context
        /// menus on or off.
        /// </summary>
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public class TreeListOptionsPrint
    {
        /// <summary>
        /// Stored only: this TreeList has no printing, so the flag has no effect, unlike
        /// DevExpress, where it makes printed output use the print appearances.
        /// </summary>
        public bool UsePrintStyles { get; set; }
    }

    /// <summary>MultiSelect works (Ctrl/Shift clicks select several nodes); the appearance flag is kept only.</summary>
    public class TreeListOptionsSelection : TreeListOptionsBase
    {
        bool bMultiSelect;
        public bool MultiSelect { get { return bMultiSelect; } set { Set(ref bMultiSelect, value); } }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    /// <summary>ShowIndicator, ShowColumns, ShowHorzLines and AutoWidth change the grid; the others are kept only.</summary>
    public class TreeListOptionsView : TreeListOptionsBase
    {
        bool bShowIndicator = true, bShowColumns = true, bShowHorzLines = true, bAutoWidth = true;
        public bool ShowIndicator { get { return bShowIndicator; } set { Set(ref bShowIndicator, value); } }
        public bool ShowColumns { get { return bShowColumns; } set { Set(ref bShowColumns, value); } }
        public bool ShowHorzLines { get { return bShowHorzLines; } set { Set(ref bShowHorzLines, value); } }
        public bool AutoWidth { get { return bAutoWidth; } set { Set(ref bAutoWidth, value); } }
        public bool ShowRoot { get; set; } = true;
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }

    /// <summary>Appearance settings; stored only (looks).</summary>
    public class TreeListAppearanceCollection
    {
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    /// <summary>The selected nodes in the order they were selected; the indexer gives null out of range.</summary>
    public class TreeListMultiSelection : IEnumerable
    {
        readonly TreeList oTreeList;
        internal List<TreeListNode> lNodes = new List<TreeListNode>();
        internal TreeListMultiSelection(TreeList oOwner) { oTreeList = oOwner; }
        public int Count { get { return lNodes.Count; } }
        public TreeListNode this[int iIndex] { get { return iIndex >= 0 && iIndex < lNodes.Count ? lNodes[iIndex] : null; } }
        public bool Contains(TreeListNode oNode) { return lNodes.Contains(oNode); }
        public int IndexOf(TreeListNode oNode) { return lNodes.IndexOf(oNode); }
        public void Add(TreeListNode oNode) { if (oNode != null) oNode.Selected = true; }
        public void Remove(TreeListNode oNode) { if (oNode != null) oNode.Selected = false; }
        public void Clear() { oTreeList.SetSelection(new List<TreeListNode>()); }
        public IEnumerator GetEnumerator() { return lNodes.ToArray().GetEnumerator(); }
        internal bool Same(List<TreeListNode> l) { return l.Count == lNodes.Count && !l.Where((o, i) => lNodes[i] != o).Any(); }
    }

    public class TreeList : UserControl, ISupportInitialize
    {
        const int INDENT = 16;
        readonly TreeGrid oGrid;
        readonly DataGridViewTextBoxColumn oTreeCol;
        readonly RepositoryItemTextEdit oDefaultItem = new RepositoryItemTextEdit();
        List<TreeListNode> lVisible = new List<TreeListNode>();
        List<TreeListColumn> lShown = new List<TreeListColumn>();
        object oDataSource, oSelectImageList;
        IList oList;
        IBindingList oBound;
        string sKeyFieldName = "ID", sParentFieldName = "ParentID", sImageIndexFieldName = string.Empty;
        object oRootValue;
        TreeListNode oFocused;
        TreeListColumn oFocusedColumn;
        int iInit, iSync, iUnbound, iNextId;
        bool bDataPending, bLayoutPending, bSyncPosted, bListDirty;
        // the check value between CellValueChanging and its posting (see ToggleCheck)
        TreeListNode oPendNode; TreeListColumn oPendCol; object oPendValue; bool bPend;
        // the open in-place editor
        BaseEdit oEditor; TreeListNode oEdNode; TreeListColumn oEdCol;

        public TreeList()
        {
            oNodes = new TreeListNodes(this, null);
            Columns = new TreeListColumnCollection(this);
            oSelection = new TreeListMultiSelection(this);
            OptionsBehavior = new TreeListOptionsBehavior { oChanged = () => LayoutColumns() };
            OptionsSelection = new TreeListOptionsSelection { oChanged = () => LayoutColumns() };
            OptionsView = new TreeListOptionsView { oChanged = () => LayoutColumns() };
            oGrid = new TreeGrid
            {
                Dock = DockStyle.Fill, VirtualMode = true, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
                RowHeadersWidth = 22, BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None,
                EditMode = DataGridViewEditMode.EditProgrammatically, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            oTreeCol = new DataGridViewTextBoxColumn
            {
                ReadOnly = true, HeaderText = "", Width = INDENT + 4, Resizable = DataGridViewTriState.False,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None, SortMode = DataGridViewColumnSortMode.NotSortable
            };
            oGrid.Columns.Add(oTreeCol);
            oGrid.CellValueNeeded += Grid_CellValueNeeded;
            oGrid.CellPainting += Grid_CellPainting;
            oGrid.CellMouseClick += Grid_CellMouseClick;
            oGrid.KeyDown += Grid_KeyDown;
            oGrid.CurrentCellChanged += (s, e) => PostSync();
            oGrid.SelectionChanged += (s, e) => PostSync();
            oGrid.Scroll += (s, e) => PlaceEditor();
            oGrid.ColumnWidthChanged += (s, e) => PlaceEditor();
            oGrid.oDialogKey = EditorKey;
            oGrid.Click += (s, e) => Post(() => { SyncFromGrid(); OnClick(e); });
            oGrid.DoubleClick += (s, e) => Post(() => { SyncFromGrid(); OnDoubleClick(e); });
            Controls.Add(oGrid);
        }

        #region properties
        readonly TreeListNodes oNodes;
        readonly TreeListMultiSelection oSelection;
        public TreeListNodes Nodes { get { EnsureNodes(); return oNodes; } }
        public TreeListMultiSelection Selection { get { EnsureNodes(); return oSelection; } }
        public TreeListColumnCollection Columns { get; private set; }
        public TreeListOptionsBehavior OptionsBehavior { get; private set; }
        public TreeListOptionsSelection OptionsSelection { get; private set; }
        public TreeListOptionsView OptionsView { get; private set; }
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        /// <summary>The open in-place editor, or null.</summary>
        public BaseEdit ActiveEditor { get { return oEditor; } }

        /// <summary>A DataView, DataTable (its DefaultView) or null. Setting it rebuilds the nodes and focuses the first.</summary>
        public object DataSource { get { return oDataSource; } set { oDataSource = value; Bind(); } }
        public string KeyFieldName { get { return sKeyFieldName; } set { sKeyFieldName = value ?? string.Empty; if (oList != null) DataBuild(); } }
        public string ParentFieldName { get { return sParentFieldName; } set { sParentFieldName = value ?? string.Empty; if (oList != null) DataBuild(); } }
        /// <summary>Kept; rows whose parent value matches no row are roots anyway.</summary>
        public object RootValue { get { return oRootValue; } set { oRootValue = value; if (oList != null) DataBuild(); } }
        public string ImageIndexFieldName { get { return sImageIndexFieldName; } set { sImageIndexFieldName = value ?? string.Empty; RefreshRows(); } }
        /// <summary>An ImageList: the image whose index is in ImageIndexFieldName is drawn before each node.</summary>
        public object SelectImageList { get { return oSelectImageList; } set { oSelectImageList = value; RefreshRows(); } }

        public TreeListNode FocusedNode { get { EnsureNodes(); return oFocused; } set { FocusNode(value); } }
        public TreeListColumn FocusedColumn
        {
            get { return oFocusedColumn; }
            set { if (value == null || value.oTreeList == this) ChangeState(oFocused, new List<TreeListNode>(oSelection.lNodes), value, true); }
        }
        #endregion

        #region events
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler AfterFocusNode;
        public event EventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        #endregion

        #region methods used by the forms
        public void BeginInit() { iInit++; }
        public void EndInit()
        {
            if (iInit == 0 || --iInit > 0) return;
            LayoutColumns();
            if (bDataPending) DataBuild(); else RefreshRows();
        }

        public void SetFocusedNode(TreeListNode node) { FocusNode(node); }
        public void MoveFirst() { FocusNode(Nodes.FirstNode); }

        /// <summary>Expands the node's parents and scrolls its row into view.</summary>
        public void MakeNodeVisible(TreeListNode node)
        {
            if (node == null || node.oTreeList != this) return;
            if (ExpandParents(node)) RefreshRows();
            int i = lVisible.IndexOf(node);
            try { if (i >= 0 && i < oGrid.RowCount && !oGrid.Rows[i].Displayed) oGrid.FirstDisplayedScrollingRowIndex = i; } catch (Exception) { }
        }

        /// <summary>Removes all nodes (not the data rows); the focused node becomes null.</summary>
        public void ClearNodes()
        {
            CloseEditor(false);
            oNodes.lNodes.Clear();
            iNextId = 0;
            bListDirty = false;
            Settle(null);
        }

        /// <summary>Writes the open editor's value (and a clicked check value) into the node.</summary>
        public void PostEditor()
        {
            if (oEditor != null) PostEditorValue();
            CommitPending();
        }

        public void EndCurrentEdit() { PostEditor(); }
        public void CloseEditor() { CloseEditor(true); }

        public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue)
        {
            EnsureNodes();
            return AllNodes().FirstOrDefault(n => RepositoryItem.SameValue(n.GetValue(fieldName), cellValue));
        }
        public TreeListNode FindNodeByKeyID(object keyID) { return FindNodeByFieldValue(sKeyFieldName, keyID); }

        /// <summary>The DataRowView of a bound node (its DataRow if the list moved), or the values of an unbound one.</summary>
        public object GetDataRecordByNode(TreeListNode node)
        {
            if (node == null) return null;
            if (node.oRow == null) return node.aValues;
            DataRowView oDrv = oList != null && node.Id < oList.Count ? oList[node.Id] as DataRowView : null;
            return oDrv != null && oDrv.Row == node.oRow ? (object)oDrv : node.oRow;
        }

        public void ExpandAll() { SetExpanded(null, true); }
        public void CollapseAll() { SetExpanded(null, false); }

        /// <summary>Adds an unbound node; nodeData is the values by column AbsoluteIndex (object[]) or null.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            object[] aData = nodeData as object[];
            TreeListNode oNode = new TreeListNode(this, iNextId++, null, aData != null ? (object[])aData.Clone() : new object[Columns.Count]);
            (parentNode != null ? parentNode.Nodes : oNodes).AddInternal(oNode);
            if (iUnbound == 0) { RefreshRows(); if (oFocused == null) FocusNode(oNodes.FirstNode); }
            return oNode;
        }
        public void BeginUnboundLoad() { iUnbound++; }
        public void EndUnboundLoad() { if (iUnbound > 0 && --iUnbound == 0) { RefreshRows(); if (oFocused == null) FocusNode(oNodes.FirstNode); } }

        public override void Refresh() { SyncGrid(); base.Refresh(); }
        #endregion

        #region raising
        protected virtual void OnFocusedNodeChanged(FocusedNodeChangedEventArgs e) { if (FocusedNodeChanged != null) FocusedNodeChanged(this, e); }
        protected virtual void OnAfterFocusNode(NodeEventArgs e) { if (AfterFocusNode != null) AfterFocusNode(this, e); }
        protected virtual void OnSelectionChanged(EventArgs e) { if (SelectionChanged != null) SelectionChanged(this, e); }
        protected virtual void OnCellValueChanging(CellValueChangedEventArgs e) { if (CellValueChanging != null) CellValueChanging(this, e); }
        protected virtual void OnCellValueChanged(CellValueChangedEventArgs e) { if (CellValueChanged != null) CellValueChanged(this, e); }
        protected virtual void OnFocusedColumnChanged(FocusedColumnChangedEventArgs e) { if (FocusedColumnChanged != null) FocusedColumnChanged(this, e); }
        #endregion

        #region binding and nodes
        void Bind()
        {
            if (oBound != null) oBound.ListChanged -= List_Changed;
            IListSource oSource = oDataSource as IListSource;
            oList = oDataSource as IList ?? (oSource != null ? oSource.GetList() : null);
            oBound = oList as IBindingList;
            if (oBound != null) oBound.ListChanged += List_Changed;
            // as DevExpress does, a tree without columns gets one visible column per field but the key and parent fields
            ITypedList oTyped = oList as ITypedList;
            if (Columns.Count == 0 && oTyped != null)
                foreach (PropertyDescriptor oProp in oTyped.GetItemProperties(null))
                    if (!SameName(oProp.Name, sKeyFieldName) && !SameName(oProp.Name, sParentFieldName))
                    {
                        TreeListColumn oCol = Columns.Add();
                        oCol.FieldName = oProp.Name;
                        oCol.Visible = true;
                    }
            DataBuild();
        }

        void List_Changed(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null
                && !SameName(e.PropertyDescriptor.Name, sKeyFieldName) && !SameName(e.PropertyDescriptor.Name, sParentFieldName))
            {
                RefreshEditor();
                oGrid.Invalidate();
                return;
            }
            if (bListDirty) return;
            bListDirty = true;
            Post(EnsureNodes);
        }

        /// <summary>List changes rebuild the nodes once, on the next use of the TreeList (or message loop turn).</summary>
        void EnsureNodes() { if (bListDirty) DataBuild(); }

        static bool SameName(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

        /// <summary>Builds the nodes from the list. Nodes of rows already shown are kept (with their expanded,
        /// focused and selected state), so a list change does not move the focus; new rows give new nodes.</summary>
        void DataBuild()
        {
            bListDirty = false;
            if (iInit > 0) { bDataPending = true; return; }
            bDataPending = false;
            Dictionary<DataRow, TreeListNode> dOld = new Dictionary<DataRow, TreeListNode>();
            foreach (TreeListNode n in AllNodes()) if (n.oRow != null) dOld[n.oRow] = n;
            oNodes.lNodes.Clear();
            List<TreeListNode> lAll = new List<TreeListNode>();
            Dictionary<string, TreeListNode> dKey = new Dictionary<string, TreeListNode>();
            for (int i = 0; oList != null && i < oList.Count; i++)
            {
                DataRowView oDrv = oList[i] as DataRowView;
                if (oDrv == null) continue;
                TreeListNode n;
                if (dOld.TryGetValue(oDrv.Row, out n)) n.SetId(i); else n = new TreeListNode(this, i, oDrv.Row, null);
                n.Nodes.lNodes.Clear();
                n.oParent = null;
                lAll.Add(n);
                string sKey = KeyText(oDrv.Row, sKeyFieldName);
                if (sKey != null && !dKey.ContainsKey(sKey)) dKey[sKey] = n;
            }
            foreach (TreeListNode n in lAll)
            {
                TreeListNode oPar;
                string sPar = KeyText(n.oRow, sParentFieldName);
                bool bChild = sPar != null && dKey.TryGetValue(sPar, out oPar) && !IsInside(oPar, n);
                (bChild ? dKey[sPar].Nodes : oNodes).AddInternal(n);
            }
            Settle(oNodes.FirstNode);
        }

        /// <summary>Key text of a field: numbers compare by value (5 = 5.0), null when empty or missing.</summary>
        static string KeyText(DataRow oRow, string sField)
        {
            if (string.IsNullOrEmpty(sField) || !oRow.Table.Columns.Contains(sField)) return null;
            object v = oRow[sField];
            if (v == null || v is DBNull) return null;
            if (v is IConvertible && !(v is string) && !(v is DateTime) && !(v is bool))
                try { return Convert.ToDecimal(v, CultureInfo.InvariantCulture).ToString("G29", CultureInfo.InvariantCulture); } catch (Exception) { }
            return Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
        }

        /// <summary>True when oNode is oAncestor or lies under it.</summary>
        static bool IsInside(TreeListNode oNode, TreeListNode oAncestor)
        {
            for (TreeListNode o = oNode; o != null; o = o.oParent) if (o == oAncestor) return true;
            return false;
        }

        internal IEnumerable<TreeListNode> AllNodes()
        {
            Stack<TreeListNode> st = new Stack<TreeListNode>(Enumerable.Reverse(oNodes.lNodes));
            while (st.Count > 0)
            {
                TreeListNode n = st.Pop();
                yield return n;
                for (int i = n.Nodes.lNodes.Count - 1; i >= 0; i--) st.Push(n.Nodes.lNodes[i]);
            }
        }

        /// <summary>After the nodes changed: drops gone nodes from focus and selection (focus falls back to oFallback).</summary>
        void Settle(TreeListNode oFallback)
        {
            HashSet<TreeListNode> h = new HashSet<TreeListNode>(AllNodes());
            if (oEditor != null && !h.Contains(oEdNode)) CloseEditor(false);
            if (bPend && !h.Contains(oPendNode)) bPend = false;
            TreeListNode f = oFocused != null && h.Contains(oFocused) ? oFocused : oFallback;
            List<TreeListNode> lSel = f == oFocused ? oSelection.lNodes.FindAll(h.Contains) : new List<TreeListNode>();
            if (f != oFocused && f != null) lSel.Add(f);
            RefreshRows();
            ChangeState(f, lSel, oFocusedColumn, true);
        }

        internal void NodesRemoved() { Settle(oNodes.FirstNode); }

        internal void NodeValueChanged(TreeListNode oNode)
        {
            if (oEditor != null && oEdNode == oNode) RefreshEditor();
            int i = lVisible.IndexOf(oNode);
            if (i >= 0 && i < oGrid.RowCount) oGrid.InvalidateRow(i);
        }

        internal void NodeExpandChanged(TreeListNode oNode)
        {
            RefreshRows();
            if (!oNode.bExpanded && oFocused != null && oFocused != oNode && IsInside(oFocused, oNode)) FocusNode(oNode);
        }

        /// <summary>Expands or collapses oNode and all nodes under it (all nodes when oNode is null).</summary>
        internal void SetExpanded(TreeListNode oNode, bool bExpand)
        {
            EnsureNodes();
            foreach (TreeListNode n in oNode == null ? AllNodes() : AllNodes().Where(x => IsInside(x, oNode))) n.bExpanded = bExpand;
            RefreshRows();
            if (!bExpand && oFocused != null && !lVisible.Contains(oFocused))
            {
                TreeListNode f = oFocused;
                while (f.oParent != null && !lVisible.Contains(f)) f = f.oParent;
                FocusNode(f);
            }
        }

        static bool ExpandParents(TreeListNode oNode)
        {
            bool b = false;
            for (TreeListNode p = oNode.oParent; p != null; p = p.oParent) if (!p.bExpanded) { p.bExpanded = true; b = true; }
            return b;
        }
        #endregion

        #region focus and selection
        void FocusNode(TreeListNode oNode)
        {
            EnsureNodes();
            if (oNode != null && oNode.oTreeList != this) return;
            if (oNode != null && ExpandParents(oNode)) RefreshRows();
            List<TreeListNode> lSel = new List<TreeListNode>();
            if (oNode != null) lSel.Add(oNode);
            ChangeState(oNode, lSel, oFocusedColumn, true);
            if (oNode != null) MakeNodeVisible(oNode);
        }

        internal void SelectNode(TreeListNode oNode, bool bSelect)
        {
            EnsureNodes();
            if (bSelect && !OptionsSelection.MultiSelect) { FocusNode(oNode); return; }
            if (bSelect == oSelection.Contains(oNode)) return;
            List<TreeListNode> l = new List<TreeListNode>(oSelection.lNodes);
            if (bSelect) l.Add(oNode); else l.Remove(oNode);
            SetSelection(l);
        }

        internal void SetSelection(List<TreeListNode> l) { EnsureNodes(); ChangeState(oFocused, l, oFocusedColumn, true); }

        /// <summary>Sets focus, selection and focused column, then raises the events for what changed.</summary>
        void ChangeState(TreeListNode oNode, List<TreeListNode> lSel, TreeListColumn oCol, bool bSyncGrid)
        {
            TreeListNode oOld = oFocused;
            TreeListColumn oOldCol = oFocusedColumn;
            bool bSel = !oSelection.Same(lSel);
            if (oEditor != null && (oNode != oEdNode || oCol != oEdCol)) CloseEditor(true);
            if (oNode != oOld) CommitPending();
            oFocused = oNode;
            oSelection.lNodes = lSel;
            oFocusedColumn = oCol;
            if (bSyncGrid) SyncGrid();
            if (oNode != oOld)
            {
                OnFocusedNodeChanged(new FocusedNodeChangedEventArgs(oOld, oNode));
                OnAfterFocusNode(new NodeEventArgs(oNode));
            }
            if (bSel) OnSelectionChanged(EventArgs.Empty);
            if (oCol != oOldCol) OnFocusedColumnChanged(new FocusedColumnChangedEventArgs(oOldCol, oCol));
        }

        void Post(Action a)
        {
            if (!IsHandleCreated || IsDisposed || Disposing) { a(); return; }
            BeginInvoke((Action)(() => { if (!IsDisposed && !Disposing) a(); }));
        }

        void PostSync()
        {
            if (iSync > 0 || bSyncPosted) return;
            bSyncPosted = true;
            Post(SyncFromGrid);
        }

        /// <summary>Takes the focus and selection the user made in the grid into the TreeList (raising events).</summary>
        void SyncFromGrid()
        {
            bSyncPosted = false;
            if (bListDirty) { EnsureNodes(); return; }
            if (iSync > 0 || IsDisposed || oGrid.RowCount != lVisible.Count) return;
            DataGridViewCell oCell = oGrid.CurrentCell;
            TreeListNode oNode = oCell != null && oCell.RowIndex >= 0 && oCell.RowIndex < lVisible.Count ? lVisible[oCell.RowIndex] : null;
            TreeListColumn oCol = oCell != null && oCell.ColumnIndex > 0 && oCell.ColumnIndex <= lShown.Count ? lShown[oCell.ColumnIndex - 1] : oFocusedColumn;
            List<TreeListNode> lSel = new List<TreeListNode>();
            if (OptionsSelection.MultiSelect)
            {
                HashSet<int> hRows = new HashSet<int>(oGrid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
                lSel.AddRange(oSelection.lNodes.Where(n => hRows.Contains(lVisible.IndexOf(n))));
                lSel.AddRange(hRows.Where(i => i >= 0 && i < lVisible.Count).OrderBy(i => i).Select(i => lVisible[i]).Where(n => !lSel.Contains(n)));
            }
            else if (oNode != null) lSel.Add(oNode);
            ChangeState(oNode, lSel, oCol, false);
        }
        #endregion

        #region grid
        internal int VisibleColumnIndex(TreeListColumn oCol) { return lShown.IndexOf(oCol); }

        internal void ColumnChanged(TreeListColumn oCol, bool bLayout)
        {
            if (bLayout || iInit > 0) LayoutColumns();
            else if (oEditor != null && oEdCol == oCol && !CanEdit(oCol)) CloseEditor(true);
        }

        RepositoryItem ItemOf(TreeListColumn oCol) { return oCol.ColumnEdit ?? oDefaultItem; }

        bool CanEdit(TreeListColumn oCol)
        {
            return OptionsBehavior.Editable && oCol.OptionsColumn.AllowEdit && !oCol.OptionsColumn.ReadOnly;
        }

        /// <summary>Makes the grid columns follow the visible TreeListColumns (column 0 is the tree column).</summary>
        void LayoutColumns()
        {
            if (iInit > 0) { bLayoutPending = true; return; }
            bLayoutPending = false;
            List<TreeListColumn> lNew = Columns.List.Where(c => c.Visible)
                .OrderBy(c => c.iOrder >= 0 ? c.iOrder : c.AbsoluteIndex).ThenBy(c => c.AbsoluteIndex).ToList();
            bool bSame = lNew.Count == lShown.Count && lNew.Count + 1 == oGrid.Columns.Count && !lNew.Where((c, i) => c != lShown[i]
                || (ItemOf(c) is RepositoryItemCheckEdit) != (oGrid.Columns[i + 1] is DataGridViewCheckBoxColumn)).Any();
            if (!bSame || (oEditor != null && (oEditor.Properties != ItemOf(oEdCol) || !CanEdit(oEdCol)))) CloseEditor(true);
            iSync++;
            try
            {
                if (!bSame)
                {
                    oGrid.CurrentCell = null;
                    while (oGrid.Columns.Count > 1) oGrid.Columns.RemoveAt(oGrid.Columns.Count - 1);
                    foreach (TreeListColumn c in lNew)
                    {
                        DataGridViewColumn dc = ItemOf(c).CreateColumn();
                        // Every grid column is made unsortable, so clicking a header never
                        // reorders the nodes, unlike DevExpress, where a header click sorts the
                        // tree by that column by default.
                        dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc.Width = Math.Max(c.Width, 5);
                        oGrid.Columns.Add(dc);
                    }
                    lShown = lNew;
                }
                for (int i = 0; i < lShown.Count; i++)
                {
                    DataGridViewColumn dc = oGrid.Columns[i + 1];
                    dc.HeaderText = lShown[i].Caption;
                    dc.FillWeight = Math.Max(1, Math.Min(lShown[i].Width, 1000));
                    dc.ReadOnly = true;
                }
                oGrid.RowHeadersVisible = OptionsView.ShowIndicator;
                oGrid.ColumnHeadersVisible = OptionsView.ShowColumns;
                oGrid.CellBorderStyle = OptionsView.ShowHorzLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleVertical;
                oGrid.AutoSizeColumnsMode = OptionsView.AutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                // Mono keeps the widths of Fill mode: without AutoWidth the columns take their own widths again
                if (!OptionsView.AutoWidth) for (int i = 0; i < lShown.Count; i++) oGrid.Columns[i + 1].Width = Math.Max(lShown[i].Width, 5);
                oGrid.MultiSelect = OptionsSelection.MultiSelect;
            }
            catch (Exception) { }
            finally { iSync--; }
            SyncGrid();
        }

        /// <summary>Recomputes the shown nodes (expanded branches) and the tree column width.</summary>
        void RefreshRows()
        {
            if (iInit > 0 || iUnbound > 0) return;
            EnsureNodes();
            List<TreeListNode> l = new List<TreeListNode>();
            Action<TreeListNodes> add = null;
            add = ns => { foreach (TreeListNode n in ns.lNodes) { l.Add(n); if (n.bExpanded) add(n.Nodes); } };
            add(Nodes);
            lVisible = l;
            bool bTree = AllNodes().Any(n => n.HasChildren), bImages = oSelectImageList is ImageList && sImageIndexFieldName.Length > 0;
            int iWidth = 4 + (l.Count == 0 ? 0 : l.Max(n => n.Level)) * INDENT + (bTree ? INDENT : 0) + (bImages ? 18 : 0);
            iSync++;
            try
            {
                oTreeCol.Visible = bTree || bImages;
                if (oTreeCol.Width != iWidth) oTreeCol.Width = iWidth;
            }
            catch (Exception) { }
            finally { iSync--; }
            SyncGrid();
        }

        /// <summary>Shows the TreeList's rows, focused node and selection in the grid (without raising events).</summary>
        void SyncGrid()
        {
            if (iInit > 0 || iUnbound > 0) return;
            iSync++;
            try
            {
                if (oGrid.RowCount != lVisible.Count) { oGrid.CurrentCell = null; oGrid.RowCount = lVisible.Count; }
                int r = oFocused == null ? -1 : lVisible.IndexOf(oFocused), c = FocusColumnIndex();
                if (r >= 0 && c >= 0)
                {
                    if (oGrid.CurrentCell == null || oGrid.CurrentCell.RowIndex != r || oGrid.CurrentCell.ColumnIndex != c) oGrid.CurrentCell = oGrid[c, r];
                }
                else if (oGrid.CurrentCell != null) oGrid.CurrentCell = null;
                oGrid.ClearSelection();
                foreach (TreeListNode n in oSelection.lNodes)
                {
                    int i = lVisible.IndexOf(n);
                    if (i >= 0 && i < oGrid.RowCount) oGrid.Rows[i].Selected = true;
                }
            }
            catch (Exception) { }
            finally { iSync--; }
            oGrid.Invalidate();
            PlaceEditor();
        }

        int FocusColumnIndex()
        {
            int i = oFocusedColumn != null ? lShown.IndexOf(oFocusedColumn) + 1 : 0;
            if (i > 0 && oGrid.Columns[i].Visible) return i;
            for (i = 1; i < oGrid.Columns.Count; i++) if (oGrid.Columns[i].Visible) return i;
            return oTreeCol.Visible ? 0 : -1;
        }

        void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= lVisible.Count || e.ColumnIndex < 1 || e.ColumnIndex > lShown.Count) return;
            TreeListColumn oCol = lShown[e.ColumnIndex - 1];
            try { e.Value = ItemOf(oCol).GetDisplayValue(lVisible[e.RowIndex].GetValue(oCol)); } catch (Exception) { e.Value = null; }
        }

        /// <summary>Draws the tree column: indentation, +/- glyph for nodes with children and the node image.</summary>
        void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex != 0 || e.RowIndex < 0 || e.RowIndex >= lVisible.Count) return;
            TreeListNode n = lVisible[e.RowIndex];
            e.PaintBackground(e.ClipBounds, true);
            Graphics g = e.Graphics;
            int x0 = e.CellBounds.X + 9, x = e.CellBounds.X + 2 + n.Level * INDENT, y = e.CellBounds.Y + e.CellBounds.Height / 2;
            int yTop = e.CellBounds.Top, yBottom = e.CellBounds.Bottom - 1;
            Func<TreeListNode, bool> last = o => o.oParent != null && o.oParent.Nodes.lNodes.LastOrDefault() == o;
            if (n.oParent != null)
            {
                int xp = x0 + (n.Level - 1) * INDENT;
                g.DrawLine(Pens.Silver, xp, yTop, xp, last(n) ? y : yBottom);
                g.DrawLine(Pens.Silver, xp, y, x + (n.HasChildren ? 3 : 12), y);
            }
            for (TreeListNode a = n.oParent; a != null && a.oParent != null; a = a.oParent)
                if (!last(a)) g.DrawLine(Pens.Silver, x0 + (a.Level - 1) * INDENT, yTop, x0 + (a.Level - 1) * INDENT, yBottom);
            if (n.HasChildren && n.bExpanded) g.DrawLine(Pens.Silver, x0 + n.Level * INDENT, y + 4, x0 + n.Level * INDENT, yBottom);
            if (n.HasChildren)
            {
                Rectangle b = new Rectangle(x + 3, y - 5, 9, 9);
                g.FillRectangle(Brushes.White, b);
                g.DrawRectangle(Pens.Gray, b);
                g.DrawLine(Pens.Black, b.X + 2, y, b.Right - 2, y);
                if (!n.bExpanded) g.DrawLine(Pens.Black, b.X + 4, b.Y + 2, b.X + 4, b.Bottom - 2);
            }
            ImageList oImages = oSelectImageList as ImageList;
            if (oImages != null && sImageIndexFieldName.Length > 0)
            {
                int iImage;
                if (int.TryParse(Convert.ToString(n.GetValue(sImageIndexFieldName)), out iImage) && iImage >= 0 && iImage < oImages.Images.Count)
                    g.DrawImage(oImages.Images[iImage], x + INDENT, y - 8, 16, 16);
            }
            e.Handled = true;
        }

        void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.RowIndex >= lVisible.Count) return;
            TreeListNode oNode = lVisible[e.RowIndex];
            if (e.ColumnIndex == 0) { if (oNode.HasChildren) Post(() => oNode.Expanded = !oNode.Expanded); }
            else if (e.ColumnIndex >= 1 && e.ColumnIndex <= lShown.Count && (Control.ModifierKeys & (Keys.Control | Keys.Shift)) == 0)
            {
                TreeListColumn oCol = lShown[e.ColumnIndex - 1];
                Post(() => CellClicked(oNode, oCol));
            }
        }

        void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            TreeListNode n = oFocused;
            if (n == null || !lVisible.Contains(n)) return;
            TreeListColumn oCol = oFocusedColumn;
            Action a = null;
            switch (e.KeyCode)
            {
                case Keys.Right: case Keys.Add: if (n.HasChildren && !n.bExpanded) a = () => n.Expanded = true; break;
                case Keys.Left: case Keys.Subtract:
                    if (n.bExpanded) a = () => n.Expanded = false;
                    else if (n.oParent != null && e.KeyCode == Keys.Left) a = () => FocusNode(n.oParent);
                    break;
                case Keys.Multiply: a = () => SetExpanded(n, true); break;
                case Keys.Space: if (oCol != null && ItemOf(oCol) is RepositoryItemCheckEdit) a = () => CellClicked(n, oCol); break;
                case Keys.F2: if (oCol != null) a = () => CellClicked(n, oCol); break;
            }
            if (a == null) return;
            e.Handled = true;
            Post(a);
        }

        /// <summary>A click (or space/F2) in an editable cell: the item's Click, then a check toggle or the item's editor.</summary>
        void CellClicked(TreeListNode oNode, TreeListColumn oCol)
        {
            SyncFromGrid();
            if (oNode.oTreeList != this || !lVisible.Contains(oNode) || oCol.oTreeList != this || !CanEdit(oCol)) return;
            RepositoryItem oItem = ItemOf(oCol);
            object vOld = oNode.GetValue(oCol);
            oItem.RaiseClick(this);
            RepositoryItemCheckEdit oCheck = oItem as RepositoryItemCheckEdit;
            if (oCheck != null) ToggleCheck(oNode, oCol, oCheck, vOld);
            else if (oEditor == null || oEdNode != oNode || oEdCol != oCol) OpenEditor(oNode, oCol, oItem);
        }

        Type DataTypeOf(TreeListNode oNode, TreeListColumn oCol)
        {
            return oNode.oRow != null && oNode.oRow.Table.Columns.Contains(oCol.FieldName) ? oNode.oRow.Table.Columns[oCol.FieldName].DataType : typeof(object);
        }

        /// <summary>The new value is held as the pending editor value while the item's events run, so a
        /// CheckStateChanged handler that calls PostEditor() finds it in the node afterwards.</summary>
        void ToggleCheck(TreeListNode oNode, TreeListColumn oCol, RepositoryItemCheckEdit oCheck, object vOld)
        {
            Type oType = DataTypeOf(oNode, oCol);
            CommitPending();
            object vGuess;
            try { vGuess = oCheck.ParseEditValue(!oCheck.IsChecked(vOld), oType); } catch (Exception) { return; }
            oPendNode = oNode; oPendCol = oCol; oPendValue = vGuess; bPend = true;
            OnCellValueChanging(new CellValueChangedEventArgs(oCol, oNode, vGuess));
            object vNew = oCheck.Toggle(this, vOld, oType);
            if (bPend && oPendNode == oNode)
            {
                if (RepositoryItem.SameValue(vNew, vOld)) bPend = false; else oPendValue = vNew;
            }
            CommitPending();
        }

        void CommitPending()
        {
            if (!bPend) return;
            bPend = false;
            WriteValue(oPendNode, oPendCol, oPendValue, false);
        }

        /// <summary>Writes a cell value and raises CellValueChanging (unless already raised) and CellValueChanged.</summary>
        void WriteValue(TreeListNode oNode, TreeListColumn oCol, object vNew, bool bChanging)
        {
            if (bChanging)
            {
                if (RepositoryItem.SameValue(vNew, oNode.GetValue(oCol))) return;
                OnCellValueChanging(new CellValueChangedEventArgs(oCol, oNode, vNew));
            }
            try { oNode.SetValue(oCol, vNew); }
            catch (Exception ex) { MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            OnCellValueChanged(new CellValueChangedEventArgs(oCol, oNode, vNew));
        }
        #endregion

        #region in-place editor
        void OpenEditor(TreeListNode oNode, TreeListColumn oCol, RepositoryItem oItem)
        {
            CloseEditor(true);
            if (oFocused != oNode) return;
            BaseEdit oEd = oItem.CreateEditor(oNode.GetValue(oCol), DataTypeOf(oNode, oCol));
            oEditor = oEd; oEdNode = oNode; oEdCol = oCol;
            oEd.Leave += (s, e) => { if (oEditor == oEd) PostEditorValue(); };
            oEd.Finished += (s, e) => Post(() => { if (oEditor == oEd && (oEd.Cancelled || PostEditorValue())) CloseEditor(false); });
            oGrid.Controls.Add(oEd);
            PlaceEditor();
            if (oEditor == oEd) oEd.Focus();
        }

        /// <summary>Keeps the editor over its cell; closes it (posting) when the cell scrolled out of view.</summary>
        void PlaceEditor()
        {
            if (oEditor == null) return;
            int r = lVisible.IndexOf(oEdNode), c = lShown.IndexOf(oEdCol) + 1;
            Rectangle b = r >= 0 && c > 0 && r < oGrid.RowCount ? oGrid.GetCellDisplayRectangle(c, r, false) : Rectangle.Empty;
            if (b.Width < 4 || b.Height < 4) { Post(() => CloseEditor(true)); return; }
            oEditor.Bounds = b;
        }

        void RefreshEditor()
        {
            if (oEditor != null && !oEditor.IsModified) oEditor.SetValueSilently(oEdNode.GetValue(oEdCol));
        }

        /// <summary>Posts a modified editor value; false when its text does not convert (the editor stays open).</summary>
        bool PostEditorValue()
        {
            if (oEditor == null || !oEditor.IsModified) return true;
            object vNew;
            try { vNew = oEditor.EditValue; }
            catch (Exception ex) { MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); return false; }
            oEditor.IsModified = false;
            WriteValue(oEdNode, oEdCol, vNew, true);
            return true;
        }

        /// <summary>Enter/Tab post and close the editor, Escape closes it, before the grid would take these keys.</summary>
        bool EditorKey(Keys k)
        {
            k &= Keys.KeyCode;
            if (oEditor == null || !oEditor.ContainsFocus || (k != Keys.Enter && k != Keys.Tab && k != Keys.Escape)) return false;
            if (k == Keys.Escape || PostEditorValue()) CloseEditor(false);
            return true;
        }

        void CloseEditor(bool bPost)
        {
            if (oEditor == null) return;
            if (bPost) PostEditorValue();
            BaseEdit oEd = oEditor;
            if (oEd == null) return;
            oEditor = null; oEdNode = null; oEdCol = null;
            bool bFocus = oEd.ContainsFocus;
            if (oEd.Parent != null) oEd.Parent.Controls.Remove(oEd);
            oEd.Dispose();
            if (bFocus) oGrid.Focus();
        }
        #endregion

        /// <summary>The grid, letting the TreeList take dialog keys first (for the in-place editor).</summary>
        class TreeGrid : DataGridView
        {
            internal Func<Keys, bool> oDialogKey;
            protected override bool ProcessDialogKey(Keys keyData) { return (oDialogKey != null && oDialogKey(keyData)) || base.ProcessDialogKey(keyData); }
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); SyncGrid(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && oBound != null) { oBound.ListChanged -= List_Changed; oBound = null; }
            base.Dispose(disposing);
        }
    }
}
