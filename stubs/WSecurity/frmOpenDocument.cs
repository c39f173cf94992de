// Stand-in for the host's document viewer form frmOpenDocument: shows which file was written
// (name and path) with a button to close. It does not open the file.
using System.IO;
using System.Windows.Forms;

namespace WSecurity
{
    public class frmOpenDocument : Form
    {
        /// <summary>Set by callers; only the real viewer's template mode used it.</summary>
        public bool bCalledForGenerateTemplate;
        public readonly string sFilePath;

        public frmOpenDocument(ref Shared.Tools roTools, int iFileId, string sPath, string sName)
        {
            sFilePath = sPath ?? "";
            Text = roTools.ApplicationName;
            Width = 560; Height = 170;
            StartPosition = FormStartPosition.CenterParent;
            var oText = new Label
            {
                Name = "lblFile", Dock = DockStyle.Fill, Padding = new Padding(10),
                Text = "File: " + (string.IsNullOrEmpty(sName) ? Path.GetFileName(sFilePath) : sName) + "\r\nPath: " + sFilePath
                       + (File.Exists(sFilePath) ? "" : "\r\n(the file does not exist)")
            };
            var oClose = new Button { Name = "btnClose", Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(oText);
            Controls.Add(oClose);
            AcceptButton = oClose; CancelButton = oClose;
        }
    }
}
