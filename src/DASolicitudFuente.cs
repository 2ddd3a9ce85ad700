using System;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
    /// <summary>
    /// Data access for source-file requests. Every method opens its own SqlDatabase from the
    /// configured connection string, so no two calls share a connection or a transaction.
    /// </summary>
    public class DASolicitudFuente
    {
        
        /// <summary>
        /// Inserts a request and returns the first column of the first row the procedure selects. A
        /// null result converts to 0; a DBNull result makes Convert.ToInt32 throw.
        /// </summary>
        public static int Insert(BE.BESolicitudFuente oBE)
        {
            var _with1 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with1.GetStoredProcCommand("sp_InsertarSolicitudFuente");
            var _with2 = _with1;
            _with2.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, oBE.Cod_SolFue);
            _with2.AddInParameter(cmd, "@Cod_Sol", DbType.Int32, oBE.Cod_Sol);
            _with2.AddInParameter(cmd, "@Cod_Tipo", DbType.Int32, oBE.Cod_Tipo);
            _with2.AddInParameter(cmd, "@Est_SolFue", DbType.Int32, oBE.Est_SolFue);
            _with2.AddInParameter(cmd, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            _with2.AddInParameter(cmd, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);
            _with2.AddInParameter(cmd, "@Rut_SolFue", DbType.String, oBE.Rut_SolFue);
            // The return value depends entirely on what the procedure selects.
            return Convert.ToInt32(_with2.ExecuteScalar(cmd));
        }

        /// <summary>
        /// Records an audit entry for the request, crediting the given user as the modifier.
        /// </summary>
        public static void Auditoria(int intCod_SolFue, int intUsuario_modificacion)
        {
            var _with3 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with3.GetStoredProcCommand("sp_Auditoria_SolicitudFuente");
            var _with4 = _with3;
            _with4.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, intCod_SolFue);
            _with4.AddInParameter(cmd, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);
            _with4.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Only Cod_SolFue is sent, so the other fields of oBE are ignored.
        /// </summary>
        public static void Delete(BE.BESolicitudFuente oBE)
        {
            var _with7 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with7.GetStoredProcCommand("sp_deleteSolicitudFuente");
            var _with8 = _with7;
            _with8.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, oBE.Cod_SolFue);
            _with8.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Cod_Sol is passed along with the request key, so the procedure can match on both values.
        /// </summary>
        public static void Actualiza_RutaSolFue(int intCod_SolFue, int intCod_Sol, string strRuta_SolFue)
        {
            var _with9 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with9.GetStoredProcCommand("sp_ActualizarSolicitudFuente_RutaSol");
            var _with10 = _with9;
            _with10.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, intCod_SolFue);
            _with10.AddInParameter(cmd, "@Cod_Sol", DbType.Int32, intCod_Sol);
            _with10.AddInParameter(cmd, "@Rut_SolFue", DbType.String, strRuta_SolFue);
            _with10.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Changes only the state value; the path and the users are left as they are.
        /// </summary>
        public static void Actualiza_EstadoSolFue(int intCod_SolFue, int intEst_SolFue)
        {
            var _with11 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with11.GetStoredProcCommand("sp_ActualizarEstadoSolicitudFuente");
            var _with12 = _with11;
            _with12.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, intCod_SolFue);
            _with12.AddInParameter(cmd, "@Est_SolFue", DbType.Int32, intEst_SolFue);
            _with12.ExecuteNonQuery(cmd);
        }


        /// <summary>
        /// Returns the first result set only. If the procedure returns no result set, Tables[0]
        /// throws. If it matches no rows, the table is empty.
        /// </summary>
        public static System.Data.DataTable ObtenerTodos(int intCodSolFuentes, int intEstado)
        {
            var _with13 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with13.GetStoredProcCommand("sp_ObtenerTodosSolicitudFuente");
            var _with14 = _with13;
            _with14.AddInParameter(cmd, "@SolicitudFuenteId", DbType.Int32, intCodSolFuentes);
            _with14.AddInParameter(cmd, "@Est_Sol", DbType.Int32, intEstado);
            return _with14.ExecuteDataSet(cmd).Tables[0];
        }

        public static System.Data.DataTable ObtenerUno(int intCodSolFuentes)
        {
            var _with15 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with15.GetStoredProcCommand("sp_ObtenerUnoSolicitudFuente");
            var _with16 = _with15;
            _with16.AddInParameter(cmd, "@SolicitudFuenteId", DbType.Int32, intCodSolFuentes);
            return _with16.ExecuteDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// The details are looked up by the request key together with the source key Cod_Fue.
        /// </summary>
        public static System.Data.DataTable ObtenerDetalle(int intCodSolFue, int intCod_Fue)
        {
            var _with17 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with17.GetStoredProcCommand("sp_ObtenerDetalleSolicitudFuente");
            var _with18 = _with17;
            _with18.AddInParameter(cmd, "@Cod_SolFue", DbType.Int32, intCodSolFue);
            _with18.AddInParameter(cmd, "@Cod_Fue", DbType.Int32, intCod_Fue);
            return _with18.ExecuteDataSet(cmd).Tables[0];
        }

    }
}
