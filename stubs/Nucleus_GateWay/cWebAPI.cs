// Stand-in for the host's Nucleus_GateWay.cWebAPI (client of the gateway's web server). No server here:
// the routes src/ posts to are answered in process.
//   CustomProperties/ManageObjectCustomProperty: accepted (the client already wrote the links through SQL).
//   Utilities/GetModuleLicenseDetails: the licence stand-in ALWAYS refuses: the answer says the licence file is
//     missing and lists the modules that need a licence (host table LICENSE_MODULES) with LICENSED = 0.
//   Any other route: an answer with an error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Nucleus_GateWay.Masters;
using Nucleus_GateWay.Utilities;
using Shared;

namespace Nucleus_GateWay
{
    public class cWebAPI
    {
        public const string LICENCE_REFUSED = "License file missing. Please contact Administrator.";
        private readonly Shared.Tools oTools;
        public cWebAPI(ref Shared.Tools roTools) { oTools = roTools; }

        public TResponse Post<TRequest, TResponse>(string sRoute, TRequest oRequest) where TResponse : class, new()
        {
            var oResponse = new TResponse();
            var oAnswer = oResponse as GatewayResponse;
            if (oAnswer == null) return oResponse;
            string sErr = "";
            if (sRoute == "CustomProperties/ManageObjectCustomProperty" && oRequest is CustomCharClassObjectLinkMasterRequest oLinks && oResponse is ProcessResponse)
            {
                oAnswer.Token = oLinks.Token ?? "";
                if (oLinks.classObjectLinkMaster == null) sErr = "No classObjectLinkMaster given.";
            }
            else if (sRoute == "Utilities/GetModuleLicenseDetails" && oRequest is DataRequest oData && oResponse is DataResponse oDataResponse)
            {
                oAnswer.Token = oData.Token ?? "";
                oDataResponse.DataList = UnlicensedModules(oData.filterCriteria, ref sErr);
                if (sErr.Length == 0) sErr = LICENCE_REFUSED;
            }
            else sErr = "Unknown route or request type: " + sRoute;
            if (sErr.Length > 0)
                oAnswer.ProcessDetails = new List<ProcessDetail> { new ProcessDetail { ErrorDetails = { new ErrorDetail { ErrorMsg = sErr } } } };
            return oResponse;
        }

        /// <summary>The modules matching the filter (equality on LICENSE_MODULES columns), each with LICENSED = 0.</summary>
        private List<Dictionary<string, object>> UnlicensedModules(List<FilterCriteria> oFilter, ref string rsErr)
        {
            string sWhere = "";
            List<object> oValues = new List<object>();
            foreach (FilterCriteria oCrit in oFilter ?? new List<FilterCriteria>())
            {
                if (oCrit.OPERATOR != 1 || !Regex.IsMatch(oCrit.PROPERTY ?? "", "^[A-Za-z_][A-Za-z0-9_]*$"))
                {
                    rsErr = "Unsupported filter: " + oCrit.PROPERTY;
                    return null;
                }
                sWhere += (sWhere.Length == 0 ? " WHERE " : " AND ") + oCrit.PROPERTY + " = @p" + oValues.Count;
                oValues.Add(oCrit.PROPERTY_VALUE ?? "");
            }
            DataTable oDt = HostData.Run(oTools, "SELECT MODULE_ID, MODULE_NAME, 0 AS LICENSED FROM LICENSE_MODULES" + sWhere + " ORDER BY MODULE_ID", ref rsErr, oValues.ToArray());
            return oDt?.Rows.Cast<DataRow>().Select(r => oDt.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c])).ToList();
        }

        /// <summary>
        /// A DataSet with one table made from oDataList: a DataSet/DataTable (copied), or a list of rows given as
        /// column-name/value maps, DataRows or plain objects (public properties). Null gives an empty DataSet.
        /// </summary>
        public DataSet ConvertDataListToDataSet(object oDataList)
        {
            var oDs = new DataSet();
            if (oDataList is DataSet oSet) return oSet.Copy();
            if (oDataList is DataTable oTable) { oDs.Tables.Add(oTable.Copy()); return oDs; }
            if (!(oDataList is IEnumerable oItems) || oDataList is string) return oDs;
            var oDt = new DataTable("Table");
            foreach (object oItem in oItems)
            {
                var oValues = oItem is IDictionary<string, object> d ? d
                    : oItem is DataRow r ? r.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c])
                    : oItem.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToDictionary(p => p.Name, p => p.GetValue(oItem));
                foreach (var kv in oValues)
                    if (!oDt.Columns.Contains(kv.Key))
                        oDt.Columns.Add(kv.Key, kv.Value == null || kv.Value is DBNull ? typeof(string) : kv.Value.GetType());
                DataRow oRow = oDt.NewRow();
                foreach (var kv in oValues) oRow[kv.Key] = kv.Value ?? DBNull.Value;
                oDt.Rows.Add(oRow);
            }
            oDs.Tables.Add(oDt);
            return oDs;
        }
    }
}
