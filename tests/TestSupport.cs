// Test support: the database fixture (a database of its own per test run, reloaded from db/ by stubs/db.sh reset),
// Tools for a login, handlers of the forms called as the user's click calls them, and the answering of the
// message boxes and dialogs that the forms show (Mono shows a MessageBox as a modal form; a timer answers it).
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DatabaseFixture
{
    public static readonly string DbName = Environment.GetEnvironmentVariable("CUSTOMPROPS_DBNAME") ?? "customprops_tests";
    public readonly string ConnectionString = "Host=127.0.0.1;Port=54329;Username=postgres;Database=" + DbName;

    public DatabaseFixture()
    {
        string sRoot = Path.GetDirectoryName(Path.GetDirectoryName(SourceFile()));
        ProcessStartInfo oInfo = new ProcessStartInfo("bash", "\"" + Path.Combine(sRoot, "stubs", "db.sh") + "\" reset")
        { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        oInfo.EnvironmentVariables["CUSTOMPROPS_DBNAME"] = DbName;
        using (Process oProc = Process.Start(oInfo))
        {
            string sOut = oProc.StandardOutput.ReadToEnd() + oProc.StandardError.ReadToEnd();
            oProc.WaitForExit();
            if (oProc.ExitCode != 0) throw new Exception("stubs/db.sh reset failed: " + sOut);
        }
    }

    static string SourceFile([CallerFilePath] string sPath = "") => sPath;

    public Shared.Tools NewTools(string sLogin = "admin") =>
        new Shared.Tools(sLogin, ConnectionString, Path.Combine(Path.GetTempPath(), "customprops-tests"));

    /// <summary>One query through GetData; fails the test when GetData does.</summary>
    public DataTable Query(string sSql, string sLogin = "admin")
    {
        Shared.Tools oTools = NewTools(sLogin);
        DataSet oDs = null;
        string sErr = "";
        Assert.True(oTools.GetData(oTools.Native, new[] { "*," + sSql }, ref oDs, ref sErr) == 1, sErr);
        return oDs.Tables[0];
    }

    /// <summary>Statements through ExecuteSQL; fails the test when ExecuteSQL does.</summary>
    public void Execute(params string[] sSql)
    {
        Shared.Tools oTools = NewTools();
        string[] sStatus = null;
        string sErr = "";
        Assert.True(oTools.ExecuteSQL(oTools.Native, sSql, ref sStatus, ref sErr) == 1, sErr);
    }
}

[CollectionDefinition("Database")]
public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }

/// <summary>
/// Drives forms as a user does: Run(action) runs the action while a timer answers every message box
/// (its text goes to Messages) and hands every other form that opens to the handler registered for its type.
/// </summary>
public class Ui : IDisposable
{
    public readonly List<string> Messages = new List<string>();
    public DialogResult Answer = DialogResult.OK;
    readonly Dictionary<Type, Action<Form>> oDialogs = new Dictionary<Type, Action<Form>>();
    readonly HashSet<Form> oSeen = new HashSet<Form>();
    readonly Timer oTimer = new Timer { Interval = 50 };

    public Ui()
    {
        oTimer.Tick += (s, e) => Tick();
        oTimer.Start();
    }

    /// <summary>The handler runs once on the form of type T when it opens (e.g. a modal dialog).</summary>
    public Ui OnDialog<T>(Action<T> oAct) where T : Form
    {
        oDialogs[typeof(T)] = f => oAct((T)f);
        return this;
    }

    void Tick()
    {
        foreach (Form oForm in Application.OpenForms.Cast<Form>().ToList())
        {
            if (oSeen.Contains(oForm) || !oForm.Visible) continue;
            FieldInfo oText = oForm.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (oText != null)
            {
                oSeen.Add(oForm);
                Messages.Add((string)oText.GetValue(oForm));
                oForm.DialogResult = Answer;
            }
            else if (oDialogs.TryGetValue(oForm.GetType(), out Action<Form> oAct))
            {
                oSeen.Add(oForm);
                oDialogs.Remove(oForm.GetType());
                // Run after this tick: Mono fires no tick while one is running, so a message box the
                // handler opens would otherwise never be answered.
                oForm.BeginInvoke((Action)(() => oAct(oForm)));
            }
        }
    }

    /// <summary>Shows the form and lets its Load and first paint run.</summary>
    public static T Show<T>(T oForm) where T : Form
    {
        oForm.Show();
        Application.DoEvents();
        return oForm;
    }

    /// <summary>Calls a handler of the form (private or not) as its control's event does.</summary>
    public static object Click(object oForm, string sHandler, EventArgs e = null)
    {
        MethodInfo oMethod = oForm.GetType().GetMethod(sHandler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        Assert.True(oMethod != null, "no handler " + sHandler);
        object oRet = oMethod.GetParameters().Length == 0 ? oMethod.Invoke(oForm, null) : oMethod.Invoke(oForm, new object[] { oForm, e ?? EventArgs.Empty });
        Application.DoEvents();
        return oRet;
    }

    /// <summary>Focuses the node of the form's tree whose field has the value, as a click on it does.</summary>
    public static DevExpress.XtraTreeList.Nodes.TreeListNode Focus(object oForm, string sTree, string sField, object oValue)
    {
        DevExpress.XtraTreeList.TreeList oTree = Field<DevExpress.XtraTreeList.TreeList>(oForm, sTree);
        DevExpress.XtraTreeList.Nodes.TreeListNode oNode = oTree.FindNodeByFieldValue(sField, oValue);
        Assert.True(oNode != null, sTree + ": no node " + sField + " = " + oValue);
        oTree.FocusedNode = oNode;
        Application.DoEvents();
        return oNode;
    }

    /// <summary>A field (control or value) of the form.</summary>
    public static T Field<T>(object oForm, string sName) =>
        (T)oForm.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oForm);

    public void Dispose()
    {
        oTimer.Stop();
        oTimer.Dispose();
    }
}
