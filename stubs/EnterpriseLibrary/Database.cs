// Stand-in for Enterprise Library's Database class (Data Access Block), which NuGet does not
// serve here: only the members that src/ calls. The ADO.NET provider comes from the subclass.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public abstract class Database
    {
        private readonly string cadenaConexion;
        private readonly DbProviderFactory proveedor;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            cadenaConexion = connectionString;
            proveedor = dbProviderFactory;
        }

        public DbConnection CreateConnection()
        {
            DbConnection conexion = proveedor.CreateConnection();
            conexion.ConnectionString = cadenaConexion;
            return conexion;
        }

        /// <summary>
        /// No check on the name here; Enterprise Library's GetStoredProcCommand throws
        /// ArgumentException for a null or empty name.
        /// </summary>
        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            DbCommand comando = proveedor.CreateCommand();
            comando.CommandText = storedProcedureName;
            comando.CommandType = CommandType.StoredProcedure;
            return comando;
        }

        /// <summary>
        /// The value is converted to dbType here, so one that cannot convert (say "abc" as Int32)
        /// throws FormatException at once; Enterprise Library stores the value unchanged, null as
        /// DBNull, and leaves conversion to the provider.
        /// </summary>
        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AgregarParametro(command, name, dbType, ParameterDirection.Input, Convertir(value, dbType));
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AgregarParametro(command, name, dbType, ParameterDirection.Output, DBNull.Value).Size = size;
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[name].Value;
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            using (DbConnection conexion = Abrir(command)) return command.ExecuteNonQuery();
        }

        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            Unir(command, transaction);
            return command.ExecuteNonQuery();
        }

        public object ExecuteScalar(DbCommand command)
        {
            using (DbConnection conexion = Abrir(command)) return command.ExecuteScalar();
        }

        public object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            Unir(command, transaction);
            return command.ExecuteScalar();
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            using (DbConnection conexion = Abrir(command))
            {
                DbDataAdapter adaptador = proveedor.CreateDataAdapter();
                adaptador.SelectCommand = command;
                DataSet dataSet = new DataSet();
                adaptador.Fill(dataSet);
                return dataSet;
            }
        }

        /// <summary>
        /// The DbType that the provider binds for the one the caller gives.
        /// </summary>
        protected virtual DbType TipoProveedor(DbType dbType)
        {
            return dbType;
        }

        private DbParameter AgregarParametro(DbCommand command, string name, DbType dbType, ParameterDirection direccion, object valor)
        {
            DbParameter parametro = command.CreateParameter();
            parametro.ParameterName = name;
            parametro.DbType = TipoProveedor(dbType);
            parametro.Direction = direccion;
            parametro.Value = valor;
            command.Parameters.Add(parametro);
            return parametro;
        }

        // As SQL Server's client does, the value is converted to the parameter's type.
        private static object Convertir(object valor, DbType dbType)
        {
            if (valor == null || valor == DBNull.Value) return DBNull.Value;
            switch (dbType)
            {
                case DbType.Int32: return Convert.ToInt32(valor, CultureInfo.InvariantCulture);
                case DbType.String: return Convert.ToString(valor, CultureInfo.InvariantCulture);
                case DbType.DateTime: return Convert.ToDateTime(valor, CultureInfo.InvariantCulture);
                case DbType.Boolean: return Convert.ToBoolean(valor, CultureInfo.InvariantCulture);
                default: return valor;
            }
        }

        private DbConnection Abrir(DbCommand command)
        {
            DbConnection conexion = CreateConnection();
            conexion.Open();
            command.Connection = conexion;
            return conexion;
        }

        private static void Unir(DbCommand command, DbTransaction transaction)
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
        }
    }
}
