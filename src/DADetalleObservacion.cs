/*
 * Handles observation details: it inserts a detail, records a reply against a case, reads details
 * by report code or by case number, and builds a report of returns per developer over a date
 * range. Each method opens its own SqlDatabase from the configured connection string and calls one
 * stored procedure, so there is no shared state and no required call order. The single-table
 * readers return Tables[0], while the report hands back the whole DataSet.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
	
    public class DADetalleObservacion
	{

        /// <summary>
        /// Ten entity properties map straight onto procedure parameters with no checks or
        /// conversion. The call runs on its own connection, outside any transaction.
        /// </summary>
        public static void Insert(BE.BEDetalleObservacion oBE)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_insertDetalleObservacion");
            database.AddInParameter(cmd, "@Cod_InfObs", DbType.Int32, oBE.Cod_InfObs);
            database.AddInParameter(cmd, "@Nro_Caso", DbType.Int32, oBE.Nro_Caso);
            database.AddInParameter(cmd, "@Fec_Obs", DbType.DateTime, oBE.Fec_Obs);
            database.AddInParameter(cmd, "@Modulo", DbType.Int32, oBE.Modulo);
            database.AddInParameter(cmd, "@Desc_Obs", DbType.String, oBE.Desc_Obs);
            database.AddInParameter(cmd, "@Usuario_Obs", DbType.Int32, oBE.Usuario_Obs);
            database.AddInParameter(cmd, "@Tipo", DbType.Int32, oBE.Tipo);
            database.AddInParameter(cmd, "@Estado", DbType.Int32, oBE.Estado);
            database.AddInParameter(cmd, "@Fec_Sol", DbType.DateTime, oBE.Fec_Sol);
            database.AddInParameter(cmd, "@Accion_Tomar", DbType.String, oBE.Accion_Tomar);
            database.ExecuteNonQuery(cmd);
        }

		public static DataTable ObtenerDetalleObservacion(int intCodInfObs)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ObtenerDetalleObservacion");
            database.AddInParameter(cmd, "@Cod_InfObs", DbType.Int32, intCodInfObs);
            // Tables[0] throws IndexOutOfRangeException when the procedure yields no result set.
            // Zero matching rows give an empty table.
            return database.ExecuteDataSet(cmd).Tables[0];
        }

        public static void ActualizarReplica(int intNroCaso, string strReplica)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ActualizarReplica");
            database.AddInParameter(cmd, "@NroCaso", DbType.Int32, intNroCaso);
            database.AddInParameter(cmd, "@Replica", DbType.String, strReplica);
            database.ExecuteNonQuery(cmd);
        }
		
		public static DataTable ObtenerDatosDetalleObservacion(int intNroCaso)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ObtenerDatosDetalleObservacion");
            database.AddInParameter(cmd, "@NroCaso", DbType.Int32, intNroCaso);
            return database.ExecuteDataSet(cmd).Tables[0];
        }
		
		/// <summary>
		/// Returns the whole DataSet rather than Tables[0], so a report procedure that yields
		/// several result sets reaches the caller intact. Both dates and the developer code are
		/// passed unchanged.
		/// </summary>
		public static DataSet ReporteDevolucionesxProgramador(DateTime datFecha_ini, DateTime datFecha_fin, int intCod_Desa)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ReporteDevolucionesxProgramador");
            database.AddInParameter(cmd, "@Fecha_ini", DbType.DateTime, datFecha_ini);
            database.AddInParameter(cmd, "@Fecha_fin", DbType.DateTime, datFecha_fin);
            database.AddInParameter(cmd, "@Cod_Desa", DbType.Int32, intCod_Desa);
            return database.ExecuteDataSet(cmd);
        }
	}
}
