// Stand-in for the host's Shared.XTreeTools: fills a TreeList from a DataTable as a flat list
// (one node per row, the tree's columns bound by FieldName).
using System;
using System.Data;
using DevExpress.XtraTreeList;

namespace Shared
{
    public static class XTreeTools
    {
        public static int PopulateTreeList(ref TreeList roTree, DataTable oDt, ref string rsErr)
        {
            try
            {
                roTree.KeyFieldName = "";
                roTree.ParentFieldName = "";
                roTree.DataSource = oDt;
                return 1;
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                return -1;
            }
        }
    }
}
