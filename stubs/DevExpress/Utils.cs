// Replaces DevExpress.Utils and DevExpress.Data (appearance, shortcut, tooltip and sort types) for the
// WinForms DataGridView-based stand-ins of the DevExpress grid and tree. Looks-only members store values.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public class SelectionChangedEventArgs : EventArgs { }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
    }

    public class AppearanceObject
    {
        private AppearanceOptions oOptions = new AppearanceOptions();
        public AppearanceOptions Options { get { return oOptions; } }
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }

    public class AppearanceObjectEx : AppearanceObject { }
    public class SerializableAppearanceObject : AppearanceObject { }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    /// <summary>Rich tooltip; only read from resources (usually null).</summary>
    [Serializable]
    public class SuperToolTip { }
}
