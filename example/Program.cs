// The host's part: creates Tools on the database and opens the dialog, or makes the call, named on the command line.
//   example <form name>                    e.g. example frmCustomCharMaster
//   example frmSearchLOV <classId> <charId>
//   example values <object kind> <object id> [<genealogy key>]   Custom.ShowCustomCharValues (object kind: a Shared.Enumerators.Objects
//                                          name, e.g. Documents), then Custom.SaveCustomChar of what the dialog returns on OK
//   example order <order id>               Functions.SetOrderProperties
//   example ordersystem <order id> <system id> <part group code>   Functions.SetOrderSystemProperties
// Settings: CUSTOMPROPS_DB (Npgsql connection string), CUSTOMPROPS_LOGIN (default admin), CUSTOMPROPS_HOME (application path).
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomProperties;
using Shared;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length == 0) { Console.Error.WriteLine("usage: example <form name> | values <kind> <id> | order <id> | ordersystem <order> <system> <part group>"); return 2; }
        string sDb = Environment.GetEnvironmentVariable("CUSTOMPROPS_DB") ?? "Host=127.0.0.1;Port=54329;Username=postgres;Database=customprops";
        string sLogin = Environment.GetEnvironmentVariable("CUSTOMPROPS_LOGIN") ?? "admin";
        string sHome = Environment.GetEnvironmentVariable("CUSTOMPROPS_HOME") ?? Path.Combine(Path.GetTempPath(), "customprops-home");
        Tools oTools = new Tools(sLogin, sDb, sHome);
        // The host sets these when its part and BOM modules are in use: the forms then offer Part, BOM Usage and BOM Item.
        oTools.IntegratePart = 1;
        oTools.IntegrateBOM = 1;
        Application.EnableVisualStyles();
        // Mono leaves the other forms disabled when a dialog shown with ShowDialog ends by Hide() (frmLOVSelect,
        // frmSearchClass do), also inside another dialog: a modal dialog that hides without a result gets Cancel,
        // as in .NET, which ends it the way Mono re-enables the forms behind it.
        System.Collections.Generic.HashSet<Form> hModal = new System.Collections.Generic.HashSet<Form>();
        Application.Idle += (s, e) =>
        {
            foreach (Form oForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && hModal.Add(f)).ToArray())
                oForm.VisibleChanged += (o, a) => { Form f = (Form)o; if (!f.Visible && f.Modal && f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel; };
        };
        string sErr = "";
        int iRet = 1;
        switch (args[0])
        {
            case "frmCustomCharMaster": Application.Run(new frmCustomCharMaster(ref oTools)); break;
            case "frmClassCharLinkList": Application.Run(new frmClassCharLinkList(ref oTools)); break;
            case "frmObjectGenelogy": Application.Run(new frmObjectGenelogy("", ref oTools)); break;
            case "frmCustomCharSecurity": Application.Run(new frmCustomCharSecurity(ref oTools)); break;
            case "frmCustomLovSecurity": Application.Run(new frmCustomLovSecurity(ref oTools)); break;
            case "frmSearchLOV":
                {
                    // The picker hides itself on Select; its caller reads the pick from sLOVIDs, sLOVvalues and coDs.
                    frmSearchLOV oPicker = new frmSearchLOV(ref oTools, Arg(args, 1), Arg(args, 2));
                    oPicker.ShowDialog();
                    Console.WriteLine(oPicker.DialogResult + " LOV_IDs: " + oPicker.sLOVIDs + " values: " + oPicker.sLOVvalues + " rows: " + oPicker.coDs.Tables[0].Rows.Count);
                    break;
                }
            case "frmLinkClassProperty": Application.Run(new frmLinkClassProperty(ref oTools)); break;
            case "frmObjClassLink": Application.Run(new frmObjClassLink("", ref oTools)); break;
            case "frmObjectCharecterSecurity": Application.Run(new frmObjectCharecterSecurity(ref oTools)); break;
            case "frmObjectCharecterLOVSecurity": Application.Run(new frmObjectCharecterLOVSecurity(ref oTools)); break;
            case "frmSearchClass":
                {
                    // A pick dialog (it hides on Select, Exit and close): the host shows it and reads the picked classes.
                    frmSearchClass oSearch = new frmSearchClass(ref oTools);
                    oSearch.ShowDialog();
                    if (oSearch.coDs != null && oSearch.coDs.Tables.Count > 0)
                        foreach (DataRow oRow in oSearch.coDs.Tables[0].Rows) Console.WriteLine("selected: " + oRow["CL_ID"] + " " + oRow["CL_DESCR"]);
                    break;
                }
            case "values":
                {
                    int iKind = (int)(Enumerators.Objects)Enum.Parse(typeof(Enumerators.Objects), args[1], true);
                    int iObjId = int.Parse(args[2]);
                    int iGenoKey = Arg(args, 3) ?? 0;
                    DataSet oDs = null;
                    Custom oCustom = new Custom(ref oTools);
                    iRet = oCustom.ShowCustomCharValues(iGenoKey, iObjId, iKind, ref oDs, 1, 0, false, ref sErr);
                    if (iRet == 1 && oCustom.iUpdated == 1)
                    {
                        // OK in the dialog: save at the object's current revision in the value table (0 when it has none).
                        DataSet oDsRev = null;
                        iRet = oTools.GetData(oTools.Native, new[] { "*,SELECT ISNULL(MAX(OBJECT_REV_NO),0) AS REV FROM " + oTools.GetCustomObjectTableName(iKind, false)
                            + " WHERE OBJECT_TYPE = " + iKind + " AND OBJECT_ID = " + iObjId }, ref oDsRev, ref sErr);
                        if (iRet == 1) iRet = oCustom.SaveCustomChar(iObjId, iKind, Convert.ToInt32(oDsRev.Tables[0].Rows[0][0]), ref oDs, ref sErr);
                        Console.WriteLine(iRet == 1 ? "saved" : "not saved");
                    }
                    break;
                }
            case "order": iRet = new Functions(ref oTools).SetOrderProperties(int.Parse(args[1]), 1, ref sErr); break;
            case "ordersystem": iRet = new Functions(ref oTools).SetOrderSystemProperties(int.Parse(args[1]), int.Parse(args[2]), args[3], ref sErr); break;
            default: Console.Error.WriteLine("unknown dialog or call: " + args[0]); return 2;
        }
        if (iRet < 0) Console.Error.WriteLine(sErr);
        return iRet < 0 ? 1 : 0;
    }

    static int? Arg(string[] args, int i) => args.Length > i ? int.Parse(args[i]) : (int?)null;
}
