// Stand-in for the host's AppLink.ExcelInterface (Excel import/export) on ClosedXML (.xlsx only):
// the bulk-LOV template, reading a sheet into a DataTable and writing a DataTable back to a workbook.
using System;
using System.Data;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace AppLink
{
    public class ExcelInterface
    {
        private const int TEMPLATE_ROWS = 5000;
        private readonly Shared.Tools oTools;
        public ExcelInterface(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>
        /// Writes an empty workbook to rsUserPath whose header row holds the comma-separated column names of
        /// sFileName. The first column takes values of the characteristic's type: Text up to iWidth characters,
        /// Number whole or (iDecimal &gt; 0) decimal numbers. 1, or -1 with rsErr.
        /// </summary>
        public int GenerateExcelTemplateforBulkImportLOVSSG(string sFileName, string sDataType, int iWidth, int iDecimal, ref string rsUserPath, ref string rsErr)
        {
            try
            {
                using (var oBook = new XLWorkbook())
                {
                    IXLWorksheet oSheet = oBook.Worksheets.Add("LOV_Details");
                    string[] aHeaders = (sFileName ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < aHeaders.Length; i++)
                    {
                        oSheet.Cell(1, i + 1).SetValue(aHeaders[i].Trim()).Style.Font.Bold = true;
                        oSheet.Column(i + 1).Width = 30;
                        oSheet.Range(2, i + 1, TEMPLATE_ROWS, i + 1).Style.NumberFormat.Format = "@";
                    }
                    IXLRange oValues = oSheet.Range(2, 1, TEMPLATE_ROWS, 1);
                    if (sDataType == "Text" && iWidth > 0)
                        oValues.SetDataValidation().TextLength.EqualOrLessThan(iWidth);
                    else if (sDataType == "Number" || sDataType == "Decimal")
                    {
                        oValues.Style.NumberFormat.Format = "General";
                        if (iDecimal > 0) oValues.SetDataValidation().Decimal.Between(-1e15, 1e15);
                        else oValues.SetDataValidation().WholeNumber.Between(int.MinValue, int.MaxValue);
                    }
                    oBook.SaveAs(rsUserPath);
                }
                return 1;
            }
            catch (Exception oEx) { return Fail(oEx, "GenerateExcelTemplateforBulkImportLOVSSG", ref rsErr); }
        }

        /// <summary>
        /// Reads the first sheet of sFile into roDs.Tables[0]: the first row gives the column names, every
        /// non-empty row after it a row of strings. 1, or -1.
        /// </summary>
        public int GetExcelDataToDataSetSSG(string sFile, ref DataSet roDs)
        {
            string sErr = "";
            try
            {
                using (var oStream = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var oBook = new XLWorkbook(oStream))
                {
                    IXLWorksheet oSheet = oBook.Worksheets.First();
                    var oDt = new DataTable("Table");
                    IXLRange oUsed = oSheet.RangeUsed();
                    if (oUsed != null)
                    {
                        int iCols = oUsed.LastColumn().ColumnNumber(), iRows = oUsed.LastRow().RowNumber();
                        for (int c = 1; c <= iCols; c++)
                        {
                            string sName = oSheet.Cell(1, c).GetFormattedString().Trim();
                            oDt.Columns.Add(sName.Length == 0 || oDt.Columns.Contains(sName) ? "Column" + c : sName, typeof(string));
                        }
                        for (int r = 2; r <= iRows; r++)
                        {
                            object[] aValues = Enumerable.Range(1, iCols).Select(c => (object)oSheet.Cell(r, c).GetFormattedString()).ToArray();
                            if (aValues.Any(v => ((string)v).Trim().Length > 0)) oDt.Rows.Add(aValues);
                        }
                    }
                    roDs = new DataSet();
                    roDs.Tables.Add(oDt);
                }
                return 1;
            }
            catch (Exception oEx) { return Fail(oEx, "GetExcelDataToDataSetSSG", ref sErr); }
        }

        /// <summary>Writes oDt (header row of column names, values as text) to sFile, replacing it. 1, or -1.</summary>
        public int SaveDataToExcelUsingSSG(string sFile, DataTable oDt)
        {
            string sErr = "";
            try
            {
                using (var oBook = new XLWorkbook())
                {
                    IXLWorksheet oSheet = oBook.Worksheets.Add(string.IsNullOrEmpty(oDt.TableName) ? "Sheet1" : oDt.TableName);
                    for (int c = 0; c < oDt.Columns.Count; c++)
                    {
                        oSheet.Cell(1, c + 1).SetValue(oDt.Columns[c].ColumnName).Style.Font.Bold = true;
                        oSheet.Column(c + 1).Width = 30;
                        for (int r = 0; r < oDt.Rows.Count; r++)
                        {
                            IXLCell oCell = oSheet.Cell(r + 2, c + 1);
                            oCell.Style.NumberFormat.Format = "@";
                            oCell.SetValue(oDt.Rows[r][c].ToString()).DataType = XLDataType.Text;
                        }
                    }
                    oBook.SaveAs(sFile);
                }
                return 1;
            }
            catch (Exception oEx) { return Fail(oEx, "SaveDataToExcelUsingSSG", ref sErr); }
        }

        private int Fail(Exception oEx, string sProcedure, ref string rsErr)
        {
            rsErr = oEx.Message;
            oTools.ErrorLog(oEx.ToString(), oEx.Message, sProcedure, "ExcelInterface", "AppLink");
            return -1;
        }
    }
}
