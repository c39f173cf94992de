// Stand-in for the host's Shared.Tools (session, data access, messages, logging).
// The session part lives here; the data access part (GetData, ExecuteSQL, ...) is in Tools.Data.cs,
// which runs the code's T-SQL on PostgreSQL through TSqlBridge.
using System;
using System.IO;

namespace Shared
{
    public partial class Tools
    {
        private readonly string sConnectionString;

        /// <param name="sLoginName">the login of the session (USER_MSTR.LOGIN_NAME)</param>
        /// <param name="sConnectionString">Npgsql connection string of the PostgreSQL database</param>
        /// <param name="sApplicationPath">folder of the application: Cache\, the error log</param>
        public Tools(string sLoginName, string sConnectionString, string sApplicationPath)
        {
            LoginName = sLoginName;
            this.sConnectionString = sConnectionString;
            ApplicationPath = sApplicationPath;
            Directory.CreateDirectory(Path.Combine(ApplicationPath, "Cache"));
        }

        /// <summary>Name of the application's database connection: the first argument of GetData/ExecuteSQL.</summary>
        public string Native { get; } = "Native";
        public string ApplicationName { get; set; } = "CustomProperties";
        public string ApplicationPath { get; }
        public string LoginName { get; }
        public string sToken { get; set; } = "";
        public Enumerators.ControlData.DatabaseType DB_Type => Enumerators.ControlData.DatabaseType.MSSQL;
        /// <summary>1: the client writes through SQL; otherwise through the gateway.</summary>
        public int TransactionStatus { get; set; } = 1;
        public int IntegratePart { get; set; }
        public int IntegrateBOM { get; set; }
        public int iCustomLOVDisplayStyle { get; set; }
    }
}
