/*
 * Decides whether an object type has any mandatory custom characteristic, reusing the caller's
 * DataSet when it already holds rows for that type and otherwise loading fresh rows from the
 * database through oTools. The caller's shared enum value is first translated into a CustomObject
 * code that goes into the query. When cached rows are reused, empty values are filled from their
 * defaults in place. Project rows are collapsed to one row per CHAR_ID. Both paths end with the
 * same IS_MANDATORY test on the first table.
 */
using System;
using System.Linq;
using System.Data;
using Shared;
namespace CustomProperties
{
    /// <summary>
    /// Class Contains Funcitons which validate the CHaracterisitcs with the Objects
    /// </summary>
    public partial class Custom
    {
        
         /// <summary>
         /// Codes sent to the characteristic query. The numeric values, not the names, are what go
         /// into the SQL text, so changing a value changes which rows come back.
         /// </summary>
         public enum CustomObject
        {
            Document = 0,
            Project = 5,
            Task = 1,
            Part = 2,
            ChangeRequest = 3,
            ChangeNote = 4,
            ProjectLineItem = 500,
            PartGroup = 501,
            BomUsage=502,
            BOMItem=8,
            Transmittal=13,
            Snag=69,
            Issue=70,
           NCRSafety=78,
         NCRQuality=79
           
        };
         /// <summary>
         /// Returns 1 when any row in the first table has IS_MANDATORY = 1, and -1 otherwise, on
         /// empty results or on error, in which case rsErr holds the message. oDsCharacters serves
         /// both as a cache the caller passes in and as the output that receives fetched rows.
         /// </summary>
         public int CheckForMandatoryCustomProperty(int iObjectTypeId, int ObjID, int ObjType, ref DataSet oDsCharacters, int isUpdatable, int MandatoryCheck, Boolean blDataEntered, ref string rsErr)
         {
             int iRetValue = -1;
             string[] sINClause = new string[4];
             string[] sSelectCols = new string[1];
             int iObjectType = -1;
             DataSet oDsChars = oDsCharacters; 
             Custom oCharObj = new Custom(ref oTools);

             try
             {
             // OPTION, FMEA, BOMPART, BOMITEM and any type without a case leave iObjectType at -1,
             // and that -1 is written into the query unchanged.
             switch ((Shared.Enumerators.Objects)ObjType)
             {
                 case Shared.Enumerators.Objects.DOCUMENT:
                   iObjectType = (int)Custom.CustomObject.Document;
                     break;
                 case Shared.Enumerators.Objects.PROJECT:
                     iObjectType = (int)Custom.CustomObject.Project;
                     break;
                 case Shared.Enumerators.Objects.TASK:
                     iObjectType = (int)Custom.CustomObject.Task;
                     break;
                 case Shared.Enumerators.Objects.PLI:
                      iObjectType = (int)Custom.CustomObject.ProjectLineItem;
                     break;
                 case Shared.Enumerators.Objects.PLI_GROUP:
                      iObjectType = (int)Custom.CustomObject.PartGroup;
                     break;
                 case Shared.Enumerators.Objects.PART:
                     iObjectType = (int)Custom.CustomObject.Part;
                     break;
                 case Shared.Enumerators.Objects.BOMUSAGE:
                      iObjectType = (int)Custom.CustomObject.BomUsage;
                     break;
                 case Shared.Enumerators.Objects.CR:
                     iObjectType = (int)Custom.CustomObject.ChangeRequest;
                     break;
                 case Shared.Enumerators.Objects.CN:
                     iObjectType = (int)Custom.CustomObject.ChangeNote;
                     break;
                 case Shared.Enumerators.Objects.OPTION:
                     break;
                 case Shared.Enumerators.Objects.FMEA:
                     break;
                 case Shared.Enumerators.Objects.BOMPART:
                     break;
                 case Shared.Enumerators.Objects.BOMITEM:
                     break;
             }
             // The cache is reused only when the first row's OBJ_TYPE_ID matches iObjectTypeId,
             // compared as text. For example, 12 matches "12", while a mismatch or an empty set
             // triggers a fresh fetch.
             if (oDsCharacters != null && oDsChars.Tables.Count > 0 && oDsChars.Tables[0].Rows.Count > 0 && iObjectTypeId.ToString() == oDsChars.Tables[0].Rows[0]["OBJ_TYPE_ID"].ToString()) 
             {
                 oDsChars = oDsCharacters;
                 foreach (DataRow drCharacters in oDsChars.Tables[0].Rows)
                 {
                     // A DBNull value also converts to an empty string, so it gets the default
                     // too. Because oDsChars is the caller's DataSet, the filled values are
                     // visible to the caller.
                     if (drCharacters["CHAR_VALUE"].ToString() == string.Empty)
                     {
                         if (drCharacters["DEFAULT_VALUE"].ToString() != string.Empty)
                         {
                             drCharacters["CHAR_VALUE"] = drCharacters["DEFAULT_VALUE"];
                         }
                     }
                 }
             }
             else
             {
                 // Single quotes in the login name are doubled, so O'Neil becomes O''Neil inside
                 // the N'...' literal. The second query adds another table, but only Tables[0] is
                 // read here.
                 sINClause[0] = "*, GET_CUSTOM_CHAR_DETAILS " + iObjectTypeId + "," + iObjectType + ", N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                 sINClause[1] = @"*,SELECT ISNULL(MAX(TABLE_ID),0) as MAX_TABLE_ID FROM CUSTOM_CHAR_MSTR";
                 iRetValue = oTools.GetData(oTools.Native, sINClause, ref oDsChars, ref rsErr);
                 // The throw sends control to the catch, which overwrites rsErr with the
                 // exception's message and returns -1.
                 if (iRetValue == -1) throw new Exception();

                 // Project rows can repeat a CHAR_ID. Merging them into a table keyed on CHAR_ID
                 // keeps one row per key, and a later duplicate overwrites the earlier one, so
                 // rows 7, 7, 9 become 7, 9.
                 if (ObjType == (int)Shared.Enumerators.Objects.PROJECT)//below code is to get the distinct chars
                 {
                     sSelectCols = new string[1];
                     DataTable dt1;
                     sSelectCols[0] = "CHAR_ID";
                     dt1 = SelectDistinct(oDsChars.Tables[0], sSelectCols);
    
                     DataColumn[] dcKeys1 = new DataColumn[1];
                     dcKeys1[0] = dt1.Columns["CHAR_ID"];
                     dt1.PrimaryKey = dcKeys1;
         
                     dt1.Merge(oDsChars.Tables[0]);
                     // Clearing and merging back keeps the same table object inside oDsChars, now
                     // holding the deduplicated rows.
                     oDsChars.Tables[0].Clear();
                     oDsChars.Tables[0].Merge(dt1);
                 }

                 // Even with no rows, the caller still receives the fetched DataSet before -1 is
                 // returned.
                 if (!(oDsChars != null && oDsChars.Tables.Count != 0) || oDsChars.Tables[0].Rows.Count == 0) { oDsCharacters = oDsChars; return -1; }

                 oDsCharacters = oDsChars;
                 DataRow[] drIsMandatory = oDsChars.Tables[0].Select("IS_MANDATORY = 1 ");
                     if (drIsMandatory != null && drIsMandatory.Length != 0)
                     { return 1; }

                 return -1;
             }
            // The cached rows get the same check as a fresh fetch.
            DataRow[] drCachedMandatory = oDsChars.Tables[0].Select("IS_MANDATORY = 1 ");
            return drCachedMandatory.Length != 0 ? 1 : -1;
             }
             catch (Exception ex)
             {
                 rsErr = ex.Message;
                 return -1;
             }
         }

    }
}
