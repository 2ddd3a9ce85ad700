/*
 * Static data-access helpers for lookups and a name check. Each method opens its own SqlDatabase
 * on BE.Configuracion.GetConnection, runs one stored procedure, and returns either a boolean
 * output parameter or the procedure's first result table. Nothing is kept between calls, so the
 * methods can be called in any order and share no connection or transaction.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Data.SqlClient;

namespace DA
{
    public class CommonDA
    {
        public static bool ValidarNombre(Guid uidId, int intUsuarioId, string strNombre, string strTipo)
        {
            Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand _dbCommand = _database.GetStoredProcCommand("ValidarNombre");
            _database.AddInParameter(_dbCommand, "@Id", DbType.Guid, uidId);
            _database.AddInParameter(_dbCommand, "@IdUsuario", DbType.Int32, intUsuarioId);
            _database.AddInParameter(_dbCommand, "@Nombre", DbType.String, strNombre);
            _database.AddInParameter(_dbCommand, "@Tipo", DbType.String, strTipo);
            _database.AddOutParameter(_dbCommand, "@IsValid", DbType.Boolean, 1);
            _database.ExecuteNonQuery(_dbCommand);
            return Convert.ToBoolean(_database.GetParameterValue(_dbCommand, "@IsValid"));
        }

        public static DataTable ObtenerDepartamentos()
        {
            Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand _dbCommand = _database.GetStoredProcCommand("ObtenerDepartamentos");
            // Only the first result set is kept. If the procedure returns none, Tables[0] throws
            // IndexOutOfRangeException instead of giving an empty table.
            return _database.ExecuteDataSet(_dbCommand).Tables[0];
        }

        public static DataTable ObtenerTodosTipoCambios(string strCriterio)
        {
            Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ObtenerTodosTipoCambios");
            // strCriterio goes to @criterio unchanged. Any matching on it happens inside
            // sp_ObtenerTodosTipoCambios, not here.
            _database.AddInParameter(_dbCommand, "@criterio", DbType.String, strCriterio);
            return _database.ExecuteDataSet(_dbCommand).Tables[0];
        }

        public static DataTable ObtenerProvincias(Guid uidDepartamentoId)
        {
            Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand _dbCommand = _database.GetStoredProcCommand("ObtenerProvincias");
            // The Guid is passed straight through with no check, so Guid.Empty reaches the
            // procedure like any other key.
            _database.AddInParameter(_dbCommand, "@DepartamentoId", DbType.Guid, uidDepartamentoId);
            return _database.ExecuteDataSet(_dbCommand).Tables[0];
        }

        public static DataTable ObtenerDistritos(Guid uidProvinciaId)
        {
            Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand _dbCommand = _database.GetStoredProcCommand("ObtenerDistritos");
            _database.AddInParameter(_dbCommand, "@ProvinciaId", DbType.Guid, uidProvinciaId);
            return _database.ExecuteDataSet(_dbCommand).Tables[0];
        }
    }
}
