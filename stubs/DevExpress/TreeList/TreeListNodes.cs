// Replaces DevExpress XtraTreeList (namespaces DevExpress.XtraTreeList.Columns and .Nodes) on WinForms controls:
// the column and node model of the TreeList stand-in (TreeList.cs). A node reads and writes its values in its
// DataRow when the tree is bound to a DataView/DataTable, or in its own value array when built with AppendNode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>Column flags. AllowEdit, ReadOnly and AllowFocus change behaviour; the others are kept only.</summary>
    public class TreeListOptionsColumn
    {
        internal TreeListColumn oColumn;
        bool bAllowEdit = true, bReadOnly, bAllowFocus = true;
        public bool AllowEdit { get { return bAllowEdit; } set { bAllowEdit = value; Changed(); } }
        public bool ReadOnly { get { return bReadOnly; } set { bReadOnly = value; Changed(); } }
        public bool AllowFocus { get { return bAllowFocus; } set { bAllowFocus = value; Changed(); } }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        void Changed() { if (oColumn != null) oColumn.Changed(false); }
    }

    /// <summary>A TreeList column: the field it shows, its caption, place, width and in-place editor.</summary>
    public class TreeListColumn
    {
        internal TreeList oTreeList;
        internal int iAbsoluteIndex = -1, iOrder = -1;
        bool bVisible;
        string sFieldName = string.Empty, sCaption;
        int iWidth = 75;
        RepositoryItem oColumnEdit;

        public TreeListColumn() { OptionsColumn = new TreeListOptionsColumn { oColumn = this }; }
        public string Name { get; set; } = string.Empty;
        public object Tag { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; private set; }
        public TreeList TreeList { get { return oTreeList; } }
        public int AbsoluteIndex { get { return iAbsoluteIndex; } }
        public string FieldName { get { return sFieldName; } set { sFieldName = value ?? string.Empty; Changed(true); } }
        /// <summary>An empty caption shows the field name.</summary>
        public string Caption { get { return string.IsNullOrEmpty(sCaption) ? sFieldName : sCaption; } set { sCaption = value; Changed(true); } }
        public int Width { get { return iWidth; } set { iWidth = value; Changed(true); } }
        public RepositoryItem ColumnEdit { get { return oColumnEdit; } set { if (oColumnEdit != value) { oColumnEdit = value; Changed(true); } } }
        /// <summary>As in DevExpress a new column is hidden until it is made visible or given a VisibleIndex; visible
        /// columns show in the order they were added unless VisibleIndex says otherwise; -1 hides.</summary>
        public bool Visible { get { return bVisible; } set { bVisible = value; Changed(true); } }
        public int VisibleIndex
        {
            get { return oTreeList == null || !bVisible ? -1 : oTreeList.VisibleColumnIndex(this); }
            set { bVisible = value >= 0; if (value >= 0) iOrder = value; Changed(true); }
        }
        internal void Changed(bool bLayout) { if (oTreeList != null) oTreeList.ColumnChanged(this, bLayout); }
        public override string ToString() { return Caption; }
    }

    /// <summary>The TreeList's columns, reached by position, field name or column name.</summary>
    public class TreeListColumnCollection : IEnumerable
    {
        readonly TreeList oTreeList;
        readonly List<TreeListColumn> lColumns = new List<TreeListColumn>();
        internal TreeListColumnCollection(TreeList oOwner) { oTreeList = oOwner; }

        public int Count { get { return lColumns.Count; } }
        public TreeListColumn this[int iIndex] { get { return iIndex >= 0 && iIndex < lColumns.Count ? lColumns[iIndex] : null; } }
        /// <summary>By field name (case-insensitive), as DevExpress does; null when none.</summary>
        public TreeListColumn this[string sFieldName] { get { return ColumnByFieldName(sFieldName); } }
        public TreeListColumn ColumnByFieldName(string sFieldName)
        {
            return lColumns.Find(c => string.Equals(c.FieldName, sFieldName, StringComparison.OrdinalIgnoreCase));
        }
        public TreeListColumn ColumnByName(string sName) { return lColumns.Find(c => c.Name == sName); }
        public TreeListColumn Add() { TreeListColumn oCol = new TreeListColumn(); Add(oCol); return oCol; }
        public void Add(TreeListColumn oColumn)
        {
            if (oColumn == null || lColumns.Contains(oColumn)) return;
            oColumn.oTreeList = oTreeList;
            oColumn.iAbsoluteIndex = lColumns.Count;
            lColumns.Add(oColumn);
            oTreeList.ColumnChanged(oColumn, true);
        }
        public void AddRange(TreeListColumn[] aColumns) { foreach (TreeListColumn oCol in aColumns) Add(oCol); }
        public void Remove(TreeListColumn oColumn)
        {
            if (!lColumns.Remove(oColumn)) return;
            oColumn.oTreeList = null;
            for (int i = 0; i < lColumns.Count; i++) lColumns[i].iAbsoluteIndex = i;
            oTreeList.ColumnChanged(null, true);
        }
        public void Clear() { foreach (TreeListColumn oCol in lColumns.ToArray()) Remove(oCol); }
        public IEnumerator GetEnumerator() { return lColumns.GetEnumerator(); }
        internal List<TreeListColumn> List { get { return lColumns; } }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    using DevExpress.XtraTreeList.Columns;

    /// <summary>One node: its place in the tree, its row (bound) or values (unbound), expanded and selected state.</summary>
    public class TreeListNode
    {
        internal readonly TreeList oTreeList;
        internal DataRow oRow;
        internal object[] aValues;
        internal Dictionary<string, object> dExtra;
        internal TreeListNode oParent;
        internal bool bExpanded;

        internal TreeListNode(TreeList oOwner, int iId, DataRow oDataRow, object[] aData)
        {
            oTreeList = oOwner; Id = iId; oRow = oDataRow; aValues = aData;
            Nodes = new TreeListNodes(oOwner, this);
        }

        /// <summary>Position of the node's row in the data source (bound) or creation number (unbound).</summary>
        public int Id { get; private set; }
        internal void SetId(int iId) { Id = iId; }
        public TreeList TreeList { get { return oTreeList; } }
        public TreeListNode ParentNode { get { return oParent; } }
        public TreeListNodes Nodes { get; private set; }
        public TreeListNodes Owner { get { return oParent != null ? oParent.Nodes : oTreeList.Nodes; } }
        public bool HasChildren { get { return Nodes.Count > 0; } }
        public object Tag { get; set; }
        public int Level { get { int iLevel = 0; for (TreeListNode o = oParent; o != null; o = o.oParent) iLevel++; return iLevel; } }
        public bool Expanded
        {
            get { return bExpanded; }
            set { if (bExpanded != value) { bExpanded = value; oTreeList.NodeExpandChanged(this); } }
        }
        public void ExpandAll() { oTreeList.SetExpanded(this, true); }
        /// <summary>In single selection setting it focuses the node; in MultiSelect it adds/removes it.</summary>
        public bool Selected
        {
            get { return oTreeList.Selection.Contains(this); }
            set { oTreeList.SelectNode(this, value); }
        }
        public bool Focused { get { return oTreeList.FocusedNode == this; } }

        /// <summary>Value by TreeListColumn, column AbsoluteIndex (int) or field name (string).</summary>
        public object this[object oColumnID] { get { return GetValue(oColumnID); } set { SetValue(oColumnID, value); } }

        public object GetValue(object oColumnID)
        {
            string sField; int iIndex;
            Resolve(oColumnID, out sField, out iIndex);
            if (oRow != null)
            {
                if (sField != null && oRow.Table.Columns.Contains(sField))
                    return oRow.RowState == DataRowState.Detached || oRow.RowState == DataRowState.Deleted ? null : oRow[sField];
            }
            else if (aValues != null && iIndex >= 0 && iIndex < aValues.Length) return aValues[iIndex];
            object oVal = null;
            if (dExtra != null && sField != null) dExtra.TryGetValue(sField.ToUpperInvariant(), out oVal);
            return oVal;
        }

        public void SetValue(object oColumnID, object oValue)
        {
            string sField; int iIndex;
            Resolve(oColumnID, out sField, out iIndex);
            if (oRow != null && sField != null && oRow.Table.Columns.Contains(sField))
                oRow[sField] = oValue ?? DBNull.Value;
            else if (oRow == null && iIndex >= 0)
            {
                if (aValues == null || aValues.Length <= iIndex) Array.Resize(ref aValues, Math.Max(iIndex + 1, oTreeList.Columns.Count));
                aValues[iIndex] = oValue;
            }
            else if (sField != null)
            {
                if (dExtra == null) dExtra = new Dictionary<string, object>();
                dExtra[sField.ToUpperInvariant()] = oValue;
            }
            else throw new ArgumentException("Unknown column: " + oColumnID);
            oTreeList.NodeValueChanged(this);
        }

        void Resolve(object oColumnID, out string sField, out int iIndex)
        {
            TreeListColumn oCol = oColumnID as TreeListColumn;
            if (oCol == null && oColumnID is int) oCol = oTreeList.Columns[(int)oColumnID];
            if (oCol == null && oColumnID is string) oCol = oTreeList.Columns.ColumnByFieldName((string)oColumnID);
            sField = oCol != null ? oCol.FieldName : oColumnID as string;
            iIndex = oCol != null ? oCol.AbsoluteIndex : -1;
        }

        public override string ToString() { return "TreeListNode " + Id; }
    }

    /// <summary>Child nodes of a node, or the root nodes of the TreeList.</summary>
    public class TreeListNodes : IEnumerable
    {
        readonly TreeList oTreeList;
        readonly TreeListNode oParentNode;
        internal readonly List<TreeListNode> lNodes = new List<TreeListNode>();
        internal TreeListNodes(TreeList oOwner, TreeListNode oParent) { oTreeList = oOwner; oParentNode = oParent; }

        public int Count { get { return lNodes.Count; } }
        public TreeListNode this[int iIndex] { get { return iIndex >= 0 && iIndex < lNodes.Count ? lNodes[iIndex] : null; } }
        public TreeListNode FirstNode { get { return this[0]; } }
        public TreeListNode LastNode { get { return this[lNodes.Count - 1]; } }
        public TreeListNode ParentNode { get { return oParentNode; } }
        public TreeList TreeList { get { return oTreeList; } }
        public int IndexOf(TreeListNode oNode) { return lNodes.IndexOf(oNode); }
        /// <summary>Removes the nodes (not their data rows).</summary>
        public void Clear() { if (oParentNode == null) oTreeList.ClearNodes(); else { lNodes.Clear(); oTreeList.NodesRemoved(); } }
        public void Remove(TreeListNode oNode) { if (lNodes.Remove(oNode)) oTreeList.NodesRemoved(); }
        public IEnumerator GetEnumerator() { return lNodes.ToArray().GetEnumerator(); }
        internal void AddInternal(TreeListNode oNode) { oNode.oParent = oParentNode; lNodes.Add(oNode); }
    }
}
