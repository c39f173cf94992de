// Stand-in for the host's FileManager library: a file store in the folder <ApplicationPath>/FileStore,
// one file per id named <id> or <id>.<ext>. Copy hands out a stored file; when the store has no file for
// the id (e.g. an object kind's icon), it writes a blank 16x16 PNG so the caller's Image.FromFile works.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace FileManager
{
    public class FileManager
    {
        private readonly Shared.Tools oTools;
        public FileManager(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>Folder of the stored files.</summary>
        public string StorePath => Path.Combine(oTools.ApplicationPath, "FileStore");

        /// <summary>Copies stored file iFileId to sTargetPath (overwriting): 1, or -1 with rsErr. iOption is not used.</summary>
        public int Copy(int iFileId, string sTargetPath, ref string rsErr, int iOption = 0)
        {
            try
            {
                string sDir = Path.GetDirectoryName(Path.GetFullPath(sTargetPath));
                if (!string.IsNullOrEmpty(sDir)) Directory.CreateDirectory(sDir);
                string sSource = Directory.Exists(StorePath)
                    ? Directory.GetFiles(StorePath, iFileId + "*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == iFileId.ToString() || Path.GetFileName(f) == iFileId.ToString())
                    : null;
                if (sSource != null)
                {
                    File.Copy(sSource, sTargetPath, true);
                    return 1;
                }
                using (var oBlank = new Bitmap(16, 16, PixelFormat.Format32bppArgb))
                    oBlank.Save(sTargetPath, ImageFormat.Png);
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                oTools.ErrorLog(oEx.ToString(), oEx.Message, "Copy", "FileManager", "FileManager");
                return -1;
            }
        }
    }
}
