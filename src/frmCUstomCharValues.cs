using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace CustomProperties
{
    /// <summary>
    /// Shows an object's custom characteristics with their values (Custom.ShowCustomCharValues)
    /// and lets the user edit them when IsUpdatable is 1. The edited set comes back through Datasourse.
    /// </summary>
    public partial class frmCUstomCharValues : Form
    {
        private Tools oTools = null;

        public int ObjectId { get; set; }
        public int ObjectType { get; set; }
        public int IsUpdatable { get; set; }
        public int iOrderID { get; set; }
        public int isFromCRPropertyValues { get; set; }
        public DataSet Datasourse { get; set; }

        public frmCUstomCharValues(ref Tools roTools)
        {
            oTools = roTools;
        }
    }
}
