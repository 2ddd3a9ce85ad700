/*
 * Static stored-procedure calls keyed by integer codes: one insert that returns a scalar, updates
 * and a delete run through ExecuteNonQuery, and lookups that return the first result table. Each
 * method opens its own SqlDatabase on BE.Configuracion.GetConnection and keeps nothing between
 * calls. Apart from Insert, which goes through sp_InsertarHistorialFuente, every command targets a
 * SolicitudFuente procedure.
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
	public class DAHistorialFuente
	{
		/// <summary>
		/// Returns the first column of the first row produced by the procedure, converted to int.
		/// If no row comes back, ExecuteScalar yields null and the method returns 0. A DBNull in
		/// that column makes Convert.ToInt32 throw InvalidCastException.
		/// </summary>
		public static int Insert(BE.BEHistorialFuente oBE)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_InsertarHistorialFuente");
			_database.AddInParameter(_dbCommand, "@COD_FUE", DbType.Int32, oBE.Cod_Fue);
			_database.AddInParameter(_dbCommand, "@FECHA", DbType.DateTime, oBE.Fecha);
			return Convert.ToInt32(_database.ExecuteScalar(_dbCommand));
		}

		/// <summary>
		/// Takes a BE.BESolicitudFuente and sends only its Cod_SolFue.
		/// </summary>
		public static void Delete(BE.BESolicitudFuente oBE)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_deleteSolicitudFuente");
			_database.AddInParameter(_dbCommand, "@Cod_SolFue", DbType.Int32, oBE.Cod_SolFue);
			_database.ExecuteNonQuery(_dbCommand);
		}

		public static void Actualiza_RutaSolFue(int intCod_SolFue, int intCod_Sol, string strRuta_SolFue)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ActualizarSolicitudFuente_RutaSol");
			_database.AddInParameter(_dbCommand, "@Cod_SolFue", DbType.Int32, intCod_SolFue);
			_database.AddInParameter(_dbCommand, "@Cod_Sol", DbType.Int32, intCod_Sol);
			_database.AddInParameter(_dbCommand, "@Rut_SolFue", DbType.String, strRuta_SolFue);
			_database.ExecuteNonQuery(_dbCommand);
		}
		
		/// <summary>
		/// Sets the state of one request identified by intCod_SolFue.
		/// </summary>
		public static void Actualiza_EstadoSolFue(int intCod_SolFue, int intEst_SolFue)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ActualizarEstadoSolicitudFuente");
			_database.AddInParameter(_dbCommand, "@Cod_SolFue", DbType.Int32, intCod_SolFue);
			_database.AddInParameter(_dbCommand, "@Est_SolFue", DbType.Int32, intEst_SolFue);
			_database.ExecuteNonQuery(_dbCommand);
		}

		public static DataTable ObtenerTodos(int intCodSolFuentes,int intEstado)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ObtenerTodosSolicitudFuente");
			_database.AddInParameter(_dbCommand, "@SolicitudFuenteId", DbType.Int32, intCodSolFuentes);
			_database.AddInParameter(_dbCommand, "@Est_Sol", DbType.Int32, intEstado);
			return _database.ExecuteDataSet(_dbCommand).Tables[0];
		}

		/// <summary>
		/// Returns the first table for one code, or throws IndexOutOfRangeException if the
		/// procedure produces no result set.
		/// </summary>
		public static DataTable ObtenerUno(int intCodSolFuentes)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ObtenerUnoSolicitudFuente");
			_database.AddInParameter(_dbCommand, "@SolicitudFuenteId", DbType.Int32, intCodSolFuentes);
			return _database.ExecuteDataSet(_dbCommand).Tables[0];
		}

		public static DataTable ObtenerDetalle(int intCodSolFue, int intCod_Fue)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ObtenerDetalleSolicitudFuente");
			_database.AddInParameter(_dbCommand,"@Cod_SolFue", DbType.Int32, intCodSolFue);
			_database.AddInParameter(_dbCommand,"@Cod_Fue", DbType.Int32, intCod_Fue);
			return _database.ExecuteDataSet(_dbCommand).Tables[0];
		}		
	}
}
