// Stand-in for the request/response types of the host's Nucleus_GateWay web API client
// (Nucleus_GateWay.Masters and .Utilities): only the members src/ sets and reads.
using System.Collections.Generic;

namespace Nucleus_GateWay
{
    /// <summary>Named only by a using alias in src (Custom.ClassAssignmentAndSearch.cs).</summary>
    public class NucleusGateWay { }
}

namespace Nucleus_GateWay.Masters
{
    public class CustomCharClassLinks
    {
        public int OPERATION_ID { get; set; }
        public int CLASS_ID { get; set; }
    }

    public class CustomCharClassObjectLinkMaster
    {
        public int? OBJECT_ID { get; set; }
        public int? OBJECT_TYPE { get; set; }
        /// <summary>0 add, 2 remove (as src sends them).</summary>
        public int OPERATION_ID { get; set; }
        public int PROCESS_ID { get; set; }
        public List<CustomCharClassLinks> customCharClassLinks { get; set; }
    }

    public class CustomCharClassObjectLinkMasterRequest
    {
        public string Token { get; set; }
        public List<CustomCharClassObjectLinkMaster> classObjectLinkMaster { get; set; }
    }
}

namespace Nucleus_GateWay.Utilities
{
    public enum eFunctionResultStatus { FAILURE = -1, SUCCESS = 1 }

    /// <summary>
    /// Object kinds as CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE / GENEALOGY.OBJECT, numbered as src's own SQL labels
    /// them (frmObjectGenelogy.cs: 0 DOCUMENT, 8 BOM ITEM, 20 USER ORIGIN, 33 PROJECT TYPE, 34 SYSTEM, ...).
    /// </summary>
    public enum eModule
    {
        DOCUMENT = 0, TASK = 1, PART = 2, CHANGE_PROPOSAL = 3, CHANGE_NOTICE = 4, PROJECT = 5, BOM_ITEM = 8,
        TIMESHEET = 14, SENDER_ORGANIZATION = 20, TRANSMITTAL_TYPE = 23, SPECIALISATION = 29, PROJECT_ORDER = 33,
        PART_GROUP = 34, BOM_USAGE = 35, SUBMITTAL_TYPE = 41, RULES_REGISTER = 48, COMMENT_RESPONSE = 53,
        SNAG_ADMIN = 69, ISSUE_ADMIN = 70, RISK_REGISTER = 72, NON_CONFORMANCES_SAFETY_ADMIN = 78,
        NON_CONFORMANCES_QUALITY_ADMIN = 79, BID_SPECIFICATIONS = 112
    }

    public class FilterCriteria
    {
        public string PROPERTY { get; set; }
        public string PROPERTY_VALUE { get; set; }
        /// <summary>1 = equals.</summary>
        public int OPERATOR { get; set; }
        public int DATA_TYPE { get; set; }
    }

    public class DataRequest
    {
        public string Token { get; set; }
        public List<FilterCriteria> filterCriteria { get; set; }
    }

    public class ErrorDetail
    {
        public string ErrorMsg { get; set; }
    }

    public class ProcessDetail
    {
        public List<ErrorDetail> ErrorDetails { get; set; } = new List<ErrorDetail>();
    }

    /// <summary>What every gateway answer carries: the session token and the per-process errors.</summary>
    public abstract class GatewayResponse
    {
        public string Token { get; set; } = "";
        public List<ProcessDetail> ProcessDetails { get; set; }
    }

    public class ProcessResponse : GatewayResponse { }

    public class DataResponse : GatewayResponse
    {
        /// <summary>The rows: a list of column-name/value maps.</summary>
        public object DataList { get; set; }
    }
}
