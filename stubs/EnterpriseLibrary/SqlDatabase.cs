// Stand-in for Enterprise Library's SqlDatabase: SQL Server can't run here, so every call goes to
// PostgreSQL through Npgsql, where the stored procedures are functions (see db/).
using System;
using System.Data;
using Npgsql;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        static SqlDatabase()
        {
            // Runs a StoredProcedure command as SELECT * FROM name("Param" := ...), binding by name.
            AppContext.SetSwitch("Npgsql.EnableStoredProcedureCompatMode", true);
        }

        public SqlDatabase(string connectionString) : base(connectionString, NpgsqlFactory.Instance)
        {
        }

        // Npgsql binds DateTime as timestamptz and refuses local times; the columns are timestamp.
        protected override DbType TipoProveedor(DbType dbType)
        {
            return dbType == DbType.DateTime ? DbType.DateTime2 : dbType;
        }
    }
}
