/*
 * Static wrappers over the DetalleSolicitudFuente stored procedures, keyed by Cod_SolFue, Cod_Fue
 * and Est_FueSol. Each method builds its own SqlDatabase from BE.Configuracion.GetConnection and
 * sends one command, so calls share no connection or transaction. A sequence such as Insert
 * followed by ActualizaRptaSolicitudFuente therefore runs as separate commands. The lookups return
 * the first result table, and the writers return nothing.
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
	public class DADetalleSolicitudFuente
	{
		/// <summary>
		/// Sends all five fields of oBE, including Mod_Fue and Obs_Fue, which no other entity-based
		/// method here writes. oBE must not be null, or reading its properties throws
		/// NullReferenceException.
		/// </summary>
		public static void Insert(BE.BEDetalleSolicitudFuente oBE)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_InsertarDetalleSolicitudFuente");
			_database.AddInParameter(_dbCommand,"@Cod_SolFue", DbType.Int32,oBE.Cod_SolFue);
			_database.AddInParameter(_dbCommand,"@Cod_Fue", DbType.Int32,oBE.Cod_Fue);
			_database.AddInParameter(_dbCommand,"@Mod_Fue", DbType.Int32, oBE.Mod_Fue);
			_database.AddInParameter(_dbCommand,"@Est_FueSol", DbType.Int32,oBE.Est_FueSol);
			_database.AddInParameter(_dbCommand, "@Obs_Fue", DbType.String, oBE.Obs_Fue);
			_database.ExecuteNonQuery(_dbCommand);
		}

		/// <summary>
		/// Passes only Cod_SolFue, Cod_Fue and Est_FueSol. Mod_Fue and Obs_Fue on oBE are ignored,
		/// so changing them in the entity has no effect through this call.
		/// </summary>
		public static void Update(BE.BEDetalleSolicitudFuente oBE)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_updateDetalleSolicitudFuente");
			_database.AddInParameter(_dbCommand,"@Cod_SolFue", DbType.Int32,oBE.Cod_SolFue);
			_database.AddInParameter(_dbCommand,"@Cod_Fue", DbType.Int32, oBE.Cod_Fue);
			_database.AddInParameter(_dbCommand,"@Est_FueSol", DbType.Int32, oBE.Est_FueSol);
			_database.ExecuteNonQuery(_dbCommand);
		}

        /// <summary>
        /// Sends the same three key fields as Update plus Obs_Fue, taken as loose arguments. A
        /// caller can record an observation this way without building a BEDetalleSolicitudFuente.
        /// </summary>
        public static void ActualizaRptaSolicitudFuente(int intCod_SolFue, int intCod_Fue , int intEst_FueSol , string strObs_Fue)
        {
            Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ActualizarRptaSolicitudFuente");
            _database.AddInParameter(_dbCommand, "@Cod_SolFue", DbType.Int32, intCod_SolFue);
            _database.AddInParameter(_dbCommand, "@Cod_Fue", DbType.Int32, intCod_Fue);
            _database.AddInParameter(_dbCommand, "@Est_FueSol", DbType.Int32, intEst_FueSol);
            _database.AddInParameter(_dbCommand, "@Obs_Fue", DbType.String, strObs_Fue);
            _database.ExecuteNonQuery(_dbCommand);
        }

		/// <summary>
		/// Est_FueSol is sent along with the two codes. Which rows are removed depends on how
		/// sp_deleteDetalleSolicitudFuente uses all three values.
		/// </summary>
		public static void Delete(BE.BEDetalleSolicitudFuente oBE)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_deleteDetalleSolicitudFuente");
			_database.AddInParameter(_dbCommand,"@Cod_SolFue", DbType.Int32,oBE.Cod_SolFue);
			_database.AddInParameter(_dbCommand,"@Cod_Fue", DbType.Int32, oBE.Cod_Fue);
			_database.AddInParameter(_dbCommand,"@Est_FueSol", DbType.Int32, oBE.Est_FueSol);
			_database.ExecuteNonQuery(_dbCommand);
		}
		
		/// <summary>
		/// Takes no filter and returns the first table of the procedure's result.
		/// </summary>
		public static DataTable ObtenerTodos()
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ObtenerTodosDetalleSolicitudFuente");
			return _database.ExecuteDataSet(_dbCommand).Tables[0];
		}
		
		/// <summary>
		/// Filters by the same three fields as Delete. A lookup with no match gives an empty table
		/// only if the procedure still emits its result set; otherwise Tables[0] throws.
		/// </summary>
		public static DataTable ObtenerUno(BE.BEDetalleSolicitudFuente oBE)
		{
			Database _database = new SqlDatabase(BE.Configuracion.GetConnection);
			DbCommand _dbCommand = _database.GetStoredProcCommand("sp_ObtenerUnoDetalleSolicitudFuente");
			_database.AddInParameter(_dbCommand,"@Cod_SolFue", DbType.Int32,oBE.Cod_SolFue);
			_database.AddInParameter(_dbCommand,"@Cod_Fue", DbType.Int32,oBE.Cod_Fue);
			_database.AddInParameter(_dbCommand,"@Est_FueSol", DbType.Int32, oBE.Est_FueSol);
			return _database.ExecuteDataSet(_dbCommand).Tables[0];
		}
		

	}
}
