// Replaces DevExpress.XtraEditors.Repository (the in-place editor settings of grid and tree columns)
// on WinForms: each RepositoryItem describes how a DataGridView-based host shows and edits a cell.
//
// EDITING HOOK (shared by Grid/GridView.cs and TreeList/), all hosts use the same calls:
//  - DataGridViewColumn oItem.CreateColumn(): a display column for the host's DataGridView. It is
//    always ReadOnly for the DataGridView itself: the host never lets the DataGridView edit, it edits
//    through the calls below. Check edits give a DataGridViewCheckBoxColumn (cell value bool), all
//    other items a DataGridViewTextBoxColumn (cell value string).
//  - object oItem.GetDisplayValue(object vData): the cell value for a data value (bool for check
//    edits, text otherwise; an image combo shows the Description of the item whose Value matches).
//  - Clicks: on a mouse click in a cell of an editable column the host first calls
//    oItem.RaiseClick(sender), then
//      * check edit: object vNew = ((RepositoryItemCheckEdit)oItem).Toggle(sender, vData, oDataType);
//        it raises EditValueChanging (a handler may set NewValue back, or Cancel), CheckedChanged,
//        CheckStateChanged and EditValueChanged, and returns the new data value (ValueChecked /
//        ValueUnchecked converted to the bound column type), or vData itself when refused. The host
//        writes vNew into its row when it differs (RepositoryItem.SameValue) and raises its own
//        CellValueChanging / CellValueChanged. The space key does the same.
//      * any other item: BaseEdit oEd = oItem.CreateEditor(vData, oDataType); the host sets
//        oEd.Bounds to the cell rectangle, adds it to its DataGridView.Controls, calls oEd.Focus() and
//        keeps it as ActiveEditor. The editor itself raises Enter, EditValueChanged,
//        SelectedIndexChanged (combos), ButtonClick (button edits: one small button per visible
//        EditorButton) with itself as sender. oEd.EditValue is the data value typed for oDataType
//        (it throws FormatException/InvalidCastException for bad text); oEd.IsModified says whether
//        the text changed since it opened (the host posts only then, then sets IsModified = false).
//        oEd.Finished is raised on Enter/Tab (Cancelled = false) or Escape (Cancelled = true): the host
//        then posts (unless cancelled) and closes it: oEd.Parent.Controls.Remove(oEd); oEd.Dispose().
//        oEd.SetValueSilently(vData) refreshes it when the row changes under it, without IsModified.
//  - RepositoryItem.ConvertValue(v, oType) / SameValue(a, b): helpers for cell <-> data values.
//  - Mono quirk: a DataGridView rebinds (and moves its current cell to row 0) whenever an ancestor's
//    BindingContext is created or changed (e.g. when a ComboBox elsewhere on the form is created).
//    Hosts should use a DataGridView subclass that overrides OnBindingContextChanged to do nothing
//    (see GridDataGridView in Grid/GridControl.cs); BaseEdit has its own BindingContext for the same reason.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool ReadOnly { get; set; }
        public event EventHandler Click;
        public event EventHandler Enter;
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        public void BeginInit() { }
        public void EndInit() { }

        public virtual DataGridViewColumn CreateColumn()
        {
            return new DataGridViewTextBoxColumn { ReadOnly = true, ValueType = typeof(string), SortMode = DataGridViewColumnSortMode.Programmatic };
        }

        public virtual object GetDisplayValue(object vData)
        {
            if (vData == null || vData is DBNull) return "";
            return Convert.ToString(vData, CultureInfo.CurrentCulture);
        }

        /// <summary>Editor value (text or chosen item) to a data value of type oType.</summary>
        public virtual object ParseEditValue(object vEdit, Type oType) { return ConvertValue(vEdit, oType); }

        public virtual BaseEdit CreateEditor(object vData, Type oType) { return new BaseEdit(this, vData, oType); }

        public void RaiseClick(object sender) { if (Click != null) Click(sender, EventArgs.Empty); }
        public void RaiseEnter(object sender) { if (Enter != null) Enter(sender, EventArgs.Empty); }
        public void RaiseEditValueChanged(object sender) { if (EditValueChanged != null) EditValueChanged(sender, EventArgs.Empty); }
        /// <summary>Raises EditValueChanging; returns the value to use (vOld when cancelled).</summary>
        public object RaiseEditValueChanging(object sender, object vOld, object vNew)
        {
            if (EditValueChanging == null) return vNew;
            ChangingEventArgs e = new ChangingEventArgs(vOld, vNew);
            EditValueChanging(sender, e);
            return e.Cancel ? vOld : e.NewValue;
        }

        /// <summary>v converted to oType; null, DBNull and blank text (for non-strings) give DBNull.</summary>
        public static object ConvertValue(object v, Type oType)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (oType == null || oType == typeof(object) || oType.IsInstanceOfType(v)) return v;
            string s = v as string;
            if (s != null && s.Trim().Length == 0) return DBNull.Value;
            if (oType == typeof(bool) && s != null) return s.Trim() == "1" || s.Trim().ToLower() == "true";
            if (oType == typeof(string)) return Convert.ToString(v, CultureInfo.CurrentCulture);
            return Convert.ChangeType(v, oType, CultureInfo.CurrentCulture);
        }

        /// <summary>Equal data values: both empty, equal numbers (1 == 1m == (short)1), or equal text.</summary>
        public static bool SameValue(object a, object b)
        {
            bool bNa = a == null || a is DBNull, bNb = b == null || b is DBNull;
            if (bNa || bNb) return bNa && bNb;
            if (a is bool || b is bool) return ToBool(a) == ToBool(b);
            decimal dA, dB;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string) && !(a is DateTime) && !(b is DateTime)
                && decimal.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out dA)
                && decimal.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out dB))
                return dA == dB;
            return a.Equals(b) || Convert.ToString(a, CultureInfo.InvariantCulture) == Convert.ToString(b, CultureInfo.InvariantCulture);
        }
        private static bool ToBool(object v) { string s = Convert.ToString(v).ToLower(); return s == "true" || s == "1"; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public int MaxLength { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private EditorButtonCollection oButtons = new EditorButtonCollection();
        public EditorButtonCollection Buttons { get { return oButtons; } }
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        public void RaiseButtonClick(object sender, EditorButton oButton)
        {
            if (ButtonClick != null) ButtonClick(sender, new ButtonPressedEventArgs(oButton));
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        protected ComboBoxItemCollection oItems;
        public RepositoryItemComboBox() { oItems = new ComboBoxItemCollection(); }
        public ComboBoxItemCollection Items { get { return oItems; } }
        public event EventHandler SelectedIndexChanged;
        public void RaiseSelectedIndexChanged(object sender) { if (SelectedIndexChanged != null) SelectedIndexChanged(sender, EventArgs.Empty); }
        /// <summary>Index of the item that shows vData, or -1.</summary>
        public virtual int FindItem(object vData)
        {
            string s = Convert.ToString(GetDisplayValue(vData));
            for (int i = 0; i < oItems.Count; i++) if (Convert.ToString(oItems[i]) == s) return i;
            return -1;
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox() { oItems = new ImageComboBoxItemCollection(); }
        public new ImageComboBoxItemCollection Items { get { return (ImageComboBoxItemCollection)oItems; } }
        public ShowDropDown ShowDropDown { get; set; }

        public override object GetDisplayValue(object vData)
        {
            foreach (object o in oItems)
            {
                ImageComboBoxItem oIt = o as ImageComboBoxItem;
                if (oIt != null && SameValue(oIt.Value, vData)) return oIt.Description ?? "";
            }
            return base.GetDisplayValue(vData);
        }

        public override object ParseEditValue(object vEdit, Type oType)
        {
            ImageComboBoxItem oIt = vEdit as ImageComboBoxItem;
            if (oIt == null)
                foreach (object o in oItems)
                    if (o is ImageComboBoxItem && ((ImageComboBoxItem)o).Description == Convert.ToString(vEdit)) oIt = (ImageComboBoxItem)o;
            return ConvertValue(oIt != null ? oIt.Value : vEdit, oType);
        }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private RepositoryItemTimeEdit oTime = new RepositoryItemTimeEdit();
        public RepositoryItemTimeEdit VistaTimeProperties { get { return oTime; } }
        public bool ShowToday { get; set; }
        public override object GetDisplayValue(object vData)
        {
            if (vData is DateTime) return ((DateTime)vData).ToShortDateString();
            return base.GetDisplayValue(vData);
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }
        /// <summary>Numbers outside MinValue..MaxValue are clamped (no limits when both are 0).</summary>
        public override object ParseEditValue(object vEdit, Type oType)
        {
            object v = ConvertValue(vEdit, typeof(decimal));
            if (v is decimal && (MinValue != 0 || MaxValue != 0))
                v = Math.Max(MinValue, Math.Min(MaxValue, (decimal)v));
            return ConvertValue(v, oType);
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public RepositoryItemCheckEdit() { ValueChecked = true; ValueUnchecked = false; }
        public object ValueChecked { get; set; }
        public object ValueUnchecked { get; set; }
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;

        public override DataGridViewColumn CreateColumn()
        {
            return new DataGridViewCheckBoxColumn { ReadOnly = true, ValueType = typeof(bool), SortMode = DataGridViewColumnSortMode.Programmatic };
        }
        public bool IsChecked(object vData) { return SameValue(vData, ValueChecked); }
        public override object GetDisplayValue(object vData) { return IsChecked(vData); }
        public override object ParseEditValue(object vEdit, Type oType)
        {
            bool bOn = vEdit is bool ? (bool)vEdit : IsChecked(vEdit);
            return ConvertValue(bOn ? ValueChecked : ValueUnchecked, oType);
        }

        /// <summary>One click on the check box: returns the new data value, or vData when a
        /// EditValueChanging handler refused it.</summary>
        public object Toggle(object sender, object vData, Type oType)
        {
            object vNew = ParseEditValue(!IsChecked(vData), oType);
            vNew = RaiseEditValueChanging(sender, vData, vNew);
            if (SameValue(vNew, vData)) return vData;
            if (CheckedChanged != null) CheckedChanged(sender, EventArgs.Empty);
            if (CheckStateChanged != null) CheckStateChanged(sender, EventArgs.Empty);
            RaiseEditValueChanged(sender);
            return vNew;
        }
    }

    public class RepositoryItemCollection : List<RepositoryItem> { }
}
