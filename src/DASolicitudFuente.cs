/*
 * Manages source requests: an insert that returns a value, an audit record, a delete, updates of
 * path and state, and three readers. Each method builds its own SqlDatabase from the configured
 * connection string and runs one stored procedure, so calls share no connection or transaction. A
 * caller that inserts and then updates the path or state does so in separate calls, each committed
 * independently, so a failure after the insert leaves the insert in place.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
    public class DASolicitudFuente
    {
        
        /// <summary>
        /// Cod_SolFue is sent as an input along with the rest of the entity. The result is the
        /// first column of the first row the procedure returns, converted with Convert.ToInt32. No
        /// row gives null and so 0, a DBNull value throws InvalidCastException, and a non-numeric
        /// string throws FormatException.
        /// </summary>
        public static int Insert(BE.BESolicitudFuente oBE)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_InsertarSolicitudFuente");
            database.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, oBE.Cod_SolFue);
            database.AddInParameter(cmd, "@Cod_Sol", DbType.Int32, oBE.Cod_Sol);
            database.AddInParameter(cmd, "@Cod_Tipo", DbType.Int32, oBE.Cod_Tipo);
            database.AddInParameter(cmd, "@Est_SolFue", DbType.Int32, oBE.Est_SolFue);
            database.AddInParameter(cmd, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            database.AddInParameter(cmd, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);
            database.AddInParameter(cmd, "@Rut_SolFue", DbType.String, oBE.Rut_SolFue);
            return Convert.ToInt32(database.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Sends only the key and the modifying user. It runs on its own connection, so no
        /// transaction ties it to any other call here.
        /// </summary>
        public static void Auditoria(int intCod_SolFue, int intUsuario_modificacion)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_Auditoria_SolicitudFuente");
            database.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, intCod_SolFue);
            database.AddInParameter(cmd, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);
            database.ExecuteNonQuery(cmd);
        }

        public static void Delete(BE.BESolicitudFuente oBE)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_deleteSolicitudFuente");
            database.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, oBE.Cod_SolFue);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Cod_Sol is sent alongside the key and the new path. Both identifiers therefore have to
        /// be known to the caller, not just Cod_SolFue.
        /// </summary>
        public static void Actualiza_RutaSolFue(int intCod_SolFue, int intCod_Sol, string strRuta_SolFue)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ActualizarSolicitudFuente_RutaSol");
            database.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, intCod_SolFue);
            database.AddInParameter(cmd, "@Cod_Sol", DbType.Int32, intCod_Sol);
            database.AddInParameter(cmd, "@Rut_SolFue", DbType.String, strRuta_SolFue);
            database.ExecuteNonQuery(cmd);
        }

        public static void Actualiza_EstadoSolFue(int intCod_SolFue, int intEst_SolFue)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ActualizarEstadoSolicitudFuente");
            database.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, intCod_SolFue);
            database.AddInParameter(cmd, "@Est_SolFue", DbType.Int32, intEst_SolFue);
            database.ExecuteNonQuery(cmd);
        }


        public static DataTable ObtenerTodos(int intCodSolFuentes, int intEstado)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ObtenerTodosSolicitudFuente");
            database.AddInParameter(cmd, "@SolicitudFuenteId", DbType.Int32, intCodSolFuentes);
            database.AddInParameter(cmd, "@Est_Sol", DbType.Int32, intEstado);
            return database.ExecuteDataSet(cmd).Tables[0];
        }

        public static DataTable ObtenerUno(int intCodSolFuentes)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ObtenerUnoSolicitudFuente");
            database.AddInParameter(cmd, "@SolicitudFuenteId", DbType.Int32, intCodSolFuentes);
            return database.ExecuteDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Filters by request key and Cod_Fue together. Tables[0] throws if the procedure returns
        /// no result set, while no matching rows give an empty table.
        /// </summary>
        public static DataTable ObtenerDetalle(int intCodSolFue, int intCod_Fue)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ObtenerDetalleSolicitudFuente");
            database.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, intCodSolFue);
            database.AddInParameter(cmd, "@Cod_Fue", DbType.Int32, intCod_Fue);
            return database.ExecuteDataSet(cmd).Tables[0];
        }

    }
}
