/*
 * Static data access for SolicitudReversa records: an insert that returns a scalar, detail
 * inserts, single-field updates, an audit call, lookups and a date-range report. Every method
 * builds a new SqlDatabase from BE.Configuracion.GetConnection, so calls share no connection or
 * transaction and each runs as its own command. Insert returns whatever integer the procedure
 * selects. The other writers take the request key as a plain int, intCod_Sol_Reversa.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace DA
{
	public class DASolicitudReversa
	{
		/// <summary>
		/// Sends all nine fields of oBE, including both the creation and modification user ids, and
		/// returns the first column of the first row as an int. An empty result yields 0, and a
		/// DBNull in that column makes Convert.ToInt32 throw.
		/// </summary>
		public static int Insert(BE.BESolicitudReversa oBE)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_InsertarSolicitudReversa");
			_database.AddInParameter(_dbCommand, "@Cod_Sol_Reversa", DbType.Int32, oBE.Cod_Sol_Reversa);
			_database.AddInParameter(_dbCommand, "@Motivo_Cambio", DbType.String, oBE.Motivo_Cambio);
			_database.AddInParameter(_dbCommand, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);
			_database.AddInParameter(_dbCommand, "@Est_Sol_Rev", DbType.Int32, oBE.Est_Sol_Rev);
			_database.AddInParameter(_dbCommand, "@Comentario_JP", DbType.String, oBE.Comentario_JP);
			_database.AddInParameter(_dbCommand, "@Obs_Control_Cambio", DbType.String, oBE.Obs_Control_Cambio);
			_database.AddInParameter(_dbCommand, "@Resultados_PP", DbType.String, oBE.Resultados_PP);
			_database.AddInParameter(_dbCommand, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
			_database.AddInParameter(_dbCommand, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);
			return Convert.ToInt32(_database.ExecuteScalar(_dbCommand));
		}

		/// <summary>
		/// Only the code and the modifying user are sent. None of the Actualiza_* methods passes a
		/// user id, so callers that need one recorded must make this call separately.
		/// </summary>
		public static void Auditoria(int intCod_Sol_Reversa, int intUsuario_modificacion)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_Auditoria_SolicitudReversa");
			_database.AddInParameter(_dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);
			_database.AddInParameter(_dbCommand, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);
			_database.ExecuteNonQuery(_dbCommand);
		}

		/// <summary>
		/// Takes a BE.BESolicitudFuente, not a reversa entity, and sends only its Cod_SolFue to
		/// sp_deleteSolicitudFuente.
		/// </summary>
		public static void Delete(BE.BESolicitudFuente oBE)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_deleteSolicitudFuente");
			_database.AddInParameter(_dbCommand, "@Cod_SolFue", DbType.Int32, oBE.Cod_SolFue);
			_database.ExecuteNonQuery(_dbCommand);
		}

		/// <summary>
		/// DateTime is a value type, so a date can never reach the procedure as NULL. A default
		/// DateTime.MinValue falls outside SQL Server's datetime range and fails with an overflow
		/// when the command runs.
		/// </summary>
		public static void Insert_DetalleSolicitudReversa(int intCod_Sol_Reversa, int intCod_Fue, DateTime datFec_Nue, DateTime datFec_Ant)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_InsertDetalleSolicitudReversa");
			_database.AddInParameter(_dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);
			_database.AddInParameter(_dbCommand, "@Cod_Fue", DbType.Int32, intCod_Fue);
			_database.AddInParameter(_dbCommand, "@Fec_Nueva", DbType.DateTime, datFec_Nue);
			_database.AddInParameter(_dbCommand, "@Fec_Ant", DbType.DateTime, datFec_Ant);
			_database.ExecuteNonQuery(_dbCommand); 
		}
		
		/// <summary>
		/// Changes only the state value. ObtenerXEstado can then read the request back filtered by
		/// that state.
		/// </summary>
		public static void Actualiza_Estado(int intCod_Sol_Reversa, int intEst_Sol_Rev)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ActualizarEstadoSolicitudReversa");
			_database.AddInParameter(_dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);
			_database.AddInParameter(_dbCommand, "@Est_Sol_Rev", DbType.Int32, intEst_Sol_Rev);
			_database.ExecuteNonQuery(_dbCommand);
		}

		/// <summary>
		/// Sends the Comentario_JP text, the same field that Insert writes from the entity.
		/// </summary>
		public static void Actualiza_ComentarioJP(int intCod_Sol_Reversa,string strComentario_JP)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ActualizarComentarioSolicitudReversa");
			_database.AddInParameter(_dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);
			_database.AddInParameter(_dbCommand, "@Comentario_JP", DbType.String, strComentario_JP);
			_database.ExecuteNonQuery(_dbCommand);
		}

		public static void Actualiza_Observaciones(int intCod_Sol_Reversa,string strObservaciones)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ActualizarObservacionesSolicitudReversa");
			_database.AddInParameter(_dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);
			_database.AddInParameter(_dbCommand, "@Observaciones", DbType.String, strObservaciones);
			_database.ExecuteNonQuery(_dbCommand);
		}

		public static void Actualiza_Resultados(int intCod_Sol_Reversa, string strResultados)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ActualizarResultadosSolicitudReversa");
			_database.AddInParameter(_dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);
			_database.AddInParameter(_dbCommand, "@Resultados", DbType.String, strResultados);
			_database.ExecuteNonQuery(_dbCommand);
		}

		
		/// <summary>
		/// Builds the same command against sp_ObtenerTodosSolicitudFuente, with the same
		/// parameters, as DAHistorialFuente.ObtenerTodos.
		/// </summary>
		public static DataTable ObtenerTodos(int intCodSolFuentes,int intEstado)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ObtenerTodosSolicitudFuente");
			_database.AddInParameter(_dbCommand, "@SolicitudFuenteId", DbType.Int32, intCodSolFuentes);
			_database.AddInParameter(_dbCommand, "@Est_Sol", DbType.Int32, intEstado);
			return _database.ExecuteDataSet(_dbCommand).Tables[0];
		}
		
		/// <summary>
		/// Returns the first table for one code. An unknown code gives an empty table only if the
		/// procedure still emits a result set.
		/// </summary>
		public static DataTable ObtenerUno(int intCod_Sol_Reversa)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ObtenerUnoSolicitudReversa");
			_database.AddInParameter(_dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);
			return _database.ExecuteDataSet(_dbCommand).Tables[0];
		}

		public static DataTable ObtenerXEstado(int intCod_Sol_Reversa, int intEst_Sol_Rev)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ObtenerUnoSolicitudReversaPorEstado");
			_database.AddInParameter(_dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);
			_database.AddInParameter(_dbCommand, "@Est_Sol_Rev", DbType.Int32, intEst_Sol_Rev);
			return _database.ExecuteDataSet(_dbCommand).Tables[0];
		}

		public static DataTable ObtenerDetalle(int intCod_Sol_Reversa, int intCod_RDC)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ObtenerDetalleReversaFuente");
			_database.AddInParameter(_dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);
			_database.AddInParameter(_dbCommand, "@Cod_Rdc", DbType.Int32, intCod_RDC);
			return _database.ExecuteDataSet(_dbCommand).Tables[0];
		}
        
        /// <summary>
        /// Unlike the other readers, this returns the whole DataSet, so every result set the report
        /// procedure produces reaches the caller. Both bounds are passed unchanged, which leaves
        /// inclusive or exclusive end handling to sp_ReportePasesReversados.
        /// </summary>
        public static DataSet ReportePasesReversados(DateTime datFecha_ini, DateTime datFecha_fin)
        {
            Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ReportePasesReversados");
            _database.AddInParameter(_dbCommand, "@Fecha_ini", DbType.DateTime, datFecha_ini);
            _database.AddInParameter(_dbCommand, "@Fecha_fin", DbType.DateTime, datFecha_fin);
            return _database.ExecuteDataSet(_dbCommand);
        }
    }
}
