// Replaces DevExpress.XtraEditors.BaseEdit on WinForms: the in-place editor that a DataGridView-based
// grid or tree shows over a cell (a TextBox, or a ComboBox for combo items, plus one small button per
// visible EditorButton of a plain RepositoryItemButtonEdit). See the hook notes in Repository.cs.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : UserControl
    {
        private RepositoryItem oItem;
        private Type oType;
        private Control oCtl;
        private bool bSilent;

        public BaseEdit() { }

        public BaseEdit(RepositoryItem roItem, object vData, Type oDataType)
        {
            oItem = roItem; oType = oDataType;
            // Own binding context: else the ComboBox makes Mono create one on an ancestor, which
            // rebinds the host's DataGridView and resets its current cell.
            BindingContext = new BindingContext();
            RepositoryItemButtonEdit oBtn = roItem as RepositoryItemButtonEdit;
            RepositoryItemComboBox oCbo = roItem as RepositoryItemComboBox;
            bool bNoText = oBtn != null && oBtn.TextEditStyle != TextEditStyles.Standard;
            if (oCbo != null)
            {
                ComboBox cb = new ComboBox { DropDownStyle = bNoText || roItem is RepositoryItemImageComboBox ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown, Enabled = !roItem.ReadOnly };
                foreach (object o in oCbo.Items) cb.Items.Add(o);
                cb.SelectedIndexChanged += (s, e) => { if (bSilent) return; IsModified = true; oCbo.RaiseSelectedIndexChanged(this); oItem.RaiseEditValueChanged(this); };
                cb.TextChanged += (s, e) => { if (!bSilent && cb.DropDownStyle == ComboBoxStyle.DropDown && cb.SelectedIndex < 0) { IsModified = true; oItem.RaiseEditValueChanged(this); } };
                oCtl = cb;
            }
            else
            {
                TextBox tb = new TextBox { ReadOnly = bNoText || roItem.ReadOnly, BorderStyle = BorderStyle.None };
                RepositoryItemTextEdit oTxt = roItem as RepositoryItemTextEdit;
                if (oTxt != null && oTxt.MaxLength > 0) tb.MaxLength = oTxt.MaxLength;
                tb.TextChanged += (s, e) => { if (bSilent) return; IsModified = true; oItem.RaiseEditValueChanged(this); };
                oCtl = tb;
            }
            if (oBtn != null && oBtn.GetType() == typeof(RepositoryItemButtonEdit))
                foreach (EditorButton b in oBtn.Buttons)
                {
                    if (!b.Visible) continue;
                    EditorButton bb = b;
                    Button btn = new Button { Text = b.DisplayText(), Dock = DockStyle.Right, Width = b.Width > 0 ? b.Width : 20, Enabled = b.Enabled && !roItem.ReadOnly, FlatStyle = FlatStyle.System, TabStop = false };
                    btn.Click += (s, e) => { bInButton = true; try { oBtn.RaiseButtonClick(this, bb); } finally { bInButton = false; } };
                    Controls.Add(btn);
                }
            oCtl.Dock = DockStyle.Fill;
            oCtl.KeyDown += Ctl_KeyDown;
            oCtl.Enter += (s, e) => oItem.RaiseEnter(this);
            Controls.Add(oCtl);
            oCtl.BringToFront();
            BackColor = SystemColors.Window;
            SetValueSilently(vData);
        }

        /// <summary>True while an editor button's handler runs (the host keeps the editor open then).</summary>
        public bool bInButton;
        public bool IsModified { get; set; }
        public bool Cancelled { get; private set; }
        /// <summary>Enter/Tab (post) or Escape (Cancelled): the host posts and closes the editor.</summary>
        public event EventHandler Finished;
        public RepositoryItem Properties { get { return oItem; } }

        public override string Text
        {
            get { return oCtl != null ? oCtl.Text : base.Text; }
            set { if (oCtl != null) oCtl.Text = value; else base.Text = value; }
        }

        /// <summary>The data value (typed for the bound column); throws on text that does not convert.</summary>
        public object EditValue
        {
            get
            {
                ComboBox cb = oCtl as ComboBox;
                object v = cb != null && cb.SelectedIndex >= 0 ? cb.SelectedItem : (object)oCtl.Text;
                return oItem.ParseEditValue(v, oType);
            }
            set { Text = Convert.ToString(oItem.GetDisplayValue(value)); }
        }

        public void SetValueSilently(object vData)
        {
            bSilent = true;
            try
            {
                ComboBox cb = oCtl as ComboBox;
                RepositoryItemComboBox oCbo = oItem as RepositoryItemComboBox;
                if (cb != null) { cb.SelectedIndex = oCbo.FindItem(vData); if (cb.SelectedIndex < 0 && cb.DropDownStyle == ComboBoxStyle.DropDown) cb.Text = Convert.ToString(oItem.GetDisplayValue(vData)); }
                else oCtl.Text = Convert.ToString(oItem.GetDisplayValue(vData));
            }
            finally { bSilent = false; }
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (oCtl != null) oCtl.Focus(); }

        private void Ctl_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = oCtl as ComboBox;
            if (cb != null && cb.DroppedDown) return;
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Cancelled = e.KeyCode == Keys.Escape;
                if (Finished != null) Finished(this, EventArgs.Empty);
            }
        }
    }
}
