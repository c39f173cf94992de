// Stand-in for the host's enumerations in Shared (Enumerators, NucleusEnumerators, frmNucleusEnumerators):
// only the members src/ names. Object kinds take the numbers src's own SQL gives them: class-link OBJ_TYPE /
// GENEALOGY.OBJECT as labelled in frmObjectGenelogy.cs (0 document, 1 task, 2 part, 3 change proposal,
// 4 change note, 5 project, 8 BOM item, 33 project type, 34 system/part group, 35 BOM usage, 70 issue; see
// Nucleus_GateWay.Utilities.eModule); value-table object types of Custom.2/5.cs are 0..5, 500 (order type),
// 501 (order system), 502 (BOM). Other numbers are only kept distinct. Names that src/ uses for the same thing
// (e.g. the three spellings of the custom-properties security object) share one number.
namespace Shared
{
    public class Enumerators
    {
        public class ControlData
        {
            public enum DatabaseType { MSSQL = 1, MicrosoftSqlServer = 1, Oracle = 2 }
        }

        /// <summary>LOV display style, the value of Tools.iCustomLOVDisplayStyle.</summary>
        public enum CustomLOVDisplay { value = 0, desc = 1, valueanddesc = 2, descandvalue = 3 }

        public enum FormID { frmSelectLOV = 1 }

        /// <summary>Small numbers (MinusOne..Five) and the host's object kinds; the kinds of one switch stay distinct.</summary>
        public enum Objects
        {
            MinusOne = -1, Zero = 0, One = 1, Two = 2, Three = 3, Four = 4, Five = 5,
            // ShowCustomCharValues (Custom.ValueDialog.cs) picks the value table's OBJECT_TYPE and base table by the kind's own
            // number (0 DOC_INFO, 1 WBS_DETAILS, 2 PART_MASTER, 3 CR_MST, 4 DCN_MST, 5 ORDER_MASTER, 10 ORDER_SYSTEM,
            // 11 ORDER_TYPE) and maps it for GET_CUSTOM_CHAR_DETAILS, so these kinds carry those numbers.
            Documents = 0, WBSElement = 1, Part = 2, ChangeRequest = 3, DesignChangeNotification = 4, OrderMaster = 5,
            OrderSystem = 10, OrderType = 11, Assemblies = 100, SubAssemblies, Units, Quality,
            DOCUMENT = 200, PROJECT, TASK, PLI, PLI_GROUP, PART, BOMUSAGE, CR, CN, OPTION, FMEA, BOMPART, BOMITEM,
            /// <summary>Used by src as the object type number of a BOM itself.</summary>
            Bill_of_Materials = 502
        }
    }

    public class NucleusEnumerators
    {
        /// <summary>Object kinds (class-link OBJ_TYPE / GENEALOGY.OBJECT, same numbers as eModule) and security objects.</summary>
        public enum Nucleus_Objects
        {
            DOCUMENT = 0, TASK = 1, PART = 2, CHANGE_REQUEST = 3, CHANGE_NOTE = 4, CHANGE = 4, PROJECT = 5, ORDERS = 5,
            NUCLEUS_BOM_ITEM = 8, BOM_USAGE_DTL = 8, PROJECT_ORDER_TYPE = 11, ISSUE = 70,
            ORDERITEMS_MASTER = 33, NUCLEUS_PROJECT_TYPE = 33, PART_GROUP = 34, PROJ_SYS_BREAKDOWN = 34,
            BOM_USAGE_HDR = 35, NUCLEUS_BOM_USAGE = 35,
            ARTWORK = 600, ARTWORK_BUILD, ARTWORK_PROTOFOLIO, ARTWORK_SHOOT, GENOFEATURE, GENOPROTOFOLIO,
            GENOVARIANT_BUILD, TRANS_RELEASE_BUILD, TRANS_RELEASE_BUILD_LINE,
            // security objects (SECURITY_RIGHTS.OBJECT_ID)
            NUCLEUS_APPLICATION = 900, CUSTOM_PROP = 901, CUSTOM_PROPERTIES = 901, Custom_Properties = 901,
            CustomCharDefChanges = 902, LOV = 903
        }

        public enum Application_Security_Rights { MODIFY_DOCUMENT_Conf = 1 }

        public enum NMCObject
        {
            PROJECT = 5, USER = 20, DEPARTMENT = 700, SPECIFICATION, WORKFLOWSTAGE,
            SAMPLEDEPARTMENT = 710, SAMPLESPEC, SAMPLEUSER, SAMPLEPROJECT, SAMPLESTAGE
        }

        /// <summary>Gateway return codes: every failure name is -1, success is 1.</summary>
        public enum ReturnCode_Nucleus { iERROR = -1, FAIL = -1, RETURN_FAIL = -1, iSUCCESS = 1 }

        public class Utilities
        {
            public enum CustomLOVDisplayStyle { LOV_VALUE = 0, LOV_DESCRIPTION = 1, LOV_VALUE_DESCRIPTION = 2, LOV_DESCRIPTION_VALUE = 3 }
        }

        public class Utility
        {
            public enum CheckMandatoryCharachter { NO = 0, YES = 1 }
        }
    }

    public class frmNucleusEnumerators
    {
        /// <summary>Activities of the custom-properties security object (SECURITY_RIGHTS.ACTIVITY_ID).</summary>
        public enum CUSTOM_PROPERTIES { Class_Characteristic_Setup = 31 }
    }
}
