// Stand-in for the host's Shared.Tools: value helpers, messages, error log, status text, session
// re-login and the UI shell object (oIShowObj). The session part is Tools.cs, data access Tools.Data.cs.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Shared
{
    public partial class Tools
    {
        private IShowObj oShowObj;

        /// <summary>The last status text given to Msg ("" after Msg()).</summary>
        public string StatusText { get; private set; } = "";

        /// <summary>Dialogs and lookups of the host shell (orders, workflow teams, error grids, admin check).</summary>
        public IShowObj oIShowObj => oShowObj ?? (oShowObj = new ShowObj(this));

        public int ConvertToInt(string sValue)
        {
            if (int.TryParse((sValue ?? "").Trim(), out int iValue)) return iValue;
            if (decimal.TryParse((sValue ?? "").Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal dValue)
                && dValue >= int.MinValue && dValue <= int.MaxValue) return (int)dValue;
            return 0;
        }

        /// <summary>sChar repeated iCount times.</summary>
        public string GetString(string sChar, int iCount)
        {
            var oSb = new System.Text.StringBuilder();
            for (int i = 0; i < iCount; i++) oSb.Append(sChar);
            return oSb.ToString();
        }

        public static bool IsNumeric(string sValue) =>
            double.TryParse((sValue ?? "").Trim(), NumberStyles.Any, CultureInfo.CurrentCulture, out _)
            || double.TryParse((sValue ?? "").Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out _);

        public static bool IsDate(string sValue) => DateTime.TryParse((sValue ?? "").Trim(), out _);

        /// <summary>1 when sValue holds none of the characters a file name cannot take, else 0 with the reason.</summary>
        public int FindIllegalCharacters(string sValue, ref string rsErr)
        {
            const string sIllegal = "/\\:*?\"<>|";
            int iPos = (sValue ?? "").IndexOfAny(sIllegal.ToCharArray());
            if (iPos < 0) return 1;
            rsErr = "Illegal character '" + sValue[iPos] + "' in '" + sValue + "'.";
            return 0;
        }

        /// <summary>True when the file can be opened for writing (or, if missing, its folder exists).</summary>
        public bool CanWrite(string sPath, ref string rsErr)
        {
            try
            {
                if (!File.Exists(sPath))
                {
                    string sDir = Path.GetDirectoryName(Path.GetFullPath(sPath));
                    if (Directory.Exists(sDir)) return true;
                    rsErr = "Folder does not exist: " + sDir;
                    return false;
                }
                using (new FileStream(sPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                return true;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return false;
            }
        }

        /// <summary>Appends one line to &lt;ApplicationPath&gt;/error.log.</summary>
        public void ErrorLog(string sDetail, string sMessage, string sProcedure, string sForm, string sModule)
        {
            string sLine = string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), LoginName, sModule, sForm,
                sProcedure, sMessage, sDetail).Replace("\r", "").Replace("\n", " | ");
            try
            {
                Directory.CreateDirectory(ApplicationPath);
                File.AppendAllText(Path.Combine(ApplicationPath, "error.log"), sLine + Environment.NewLine);
            }
            catch { }
        }

        /// <summary>Status-bar text of the host: only kept in StatusText.</summary>
        public void Msg(string sText = "") => StatusText = sText ?? "";

        /// <summary>The host's message catalogue is not here: the text is given back with its number.</summary>
        public string GetMessage(string sMessage, int iMsgId, bool bFlag) =>
            "Message " + iMsgId + (string.IsNullOrEmpty(sMessage) ? "" : ": " + sMessage);

        public string GetMessage(string sMessage, WMsg.NotificationCodes eCode) =>
            eCode + (string.IsNullOrEmpty(sMessage) ? "" : ": " + sMessage);

        /// <summary>Renews the session token of the gateway; there is no server session to lose, so it succeeds.</summary>
        public int Relogin(ref string rsErr)
        {
            sToken = Guid.NewGuid().ToString("N");
            return 1;
        }

        /// <summary>No locale here: the form keeps its own texts.</summary>
        public void Localize(Form oForm, Enumerators.FormID eFormId) { }

        /// <summary>No help system here.</summary>
        public void ShowHelp_Event() { }
    }
}
