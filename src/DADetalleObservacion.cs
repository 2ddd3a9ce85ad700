using System;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
	
    /// <summary>
    /// Data access for review observations. Each method opens its own connection.
    /// </summary>
    public class DADetalleObservacion
	{

        /// <summary>
        /// A DateTime field is never null, so Fec_Obs and Fec_Sol are always sent with some value,
        /// even when unset.
        /// </summary>
        public static void Insert(BE.BEDetalleObservacion oBE)
        {
            var _with1 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with1.GetStoredProcCommand("sp_insertDetalleObservacion");
            var _with2 = _with1;
            _with2.AddInParameter(cmd, "@Cod_InfObs", DbType.Int32, oBE.Cod_InfObs);
            _with2.AddInParameter(cmd, "@Nro_Caso", DbType.Int32, oBE.Nro_Caso);
            _with2.AddInParameter(cmd, "@Fec_Obs", DbType.DateTime, oBE.Fec_Obs);
            _with2.AddInParameter(cmd, "@Modulo", DbType.Int32, oBE.Modulo);
            _with2.AddInParameter(cmd, "@Desc_Obs", DbType.String, oBE.Desc_Obs);
            _with2.AddInParameter(cmd, "@Usuario_Obs", DbType.Int32, oBE.Usuario_Obs);
            _with2.AddInParameter(cmd, "@Tipo", DbType.Int32, oBE.Tipo);
            _with2.AddInParameter(cmd, "@Estado", DbType.Int32, oBE.Estado);
            _with2.AddInParameter(cmd, "@Fec_Sol", DbType.DateTime, oBE.Fec_Sol);
            _with2.AddInParameter(cmd, "@Accion_Tomar", DbType.String, oBE.Accion_Tomar);
            _with2.ExecuteNonQuery(cmd);
        }

		public static System.Data.DataTable ObtenerDetalleObservacion(int intCodObs)
        {
            var _with3 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with3.GetStoredProcCommand("sp_ObtenerDetalleObservacion");
            var _with4 = _with3;
            _with4.AddInParameter(cmd, "@Cod_InfObs", DbType.Int32, intCodObs);
            return _with4.ExecuteDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// The row is selected by case number only, so every observation with that Nro_Caso is
        /// passed to the procedure.
        /// </summary>
        public static void ActualizarReplica(int intNroCaso, string strReplica)
        {
            var _with5 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with5.GetStoredProcCommand("sp_ActualizarReplica");
            var _with6 = _with5;
            _with6.AddInParameter(cmd, "@NroCaso", DbType.Int32, intNroCaso);
            _with6.AddInParameter(cmd, "@Replica", DbType.String, strReplica);
            _with6.ExecuteNonQuery(cmd);
        }
		
		/// <summary>
		/// Looks up observations by case number, whereas ObtenerDetalleObservacion looks them up by
		/// Cod_InfObs.
		/// </summary>
		public static System.Data.DataTable ObtenerDatosDetalleObservacion(int intNroCaso)
        {
            var _with7 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with7.GetStoredProcCommand("sp_ObtenerDatosDetalleObservacion");
            var _with8 = _with7;
            _with8.AddInParameter(cmd, "@NroCaso", DbType.Int32, intNroCaso);
            return _with8.ExecuteDataSet(cmd).Tables[0];
        }
		
		/// <summary>
		/// Returns the whole DataSet because the report may contain more than one result set. The
		/// date bounds are passed unchanged; whether they are inclusive is up to the procedure.
		/// </summary>
		public static DataSet ReporteDevolucionesxProgramador(DateTime datFecha_ini, DateTime datFecha_fin, int intCod_Desa)
        {
            var _with9 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with9.GetStoredProcCommand("sp_ReporteDevolucionesxProgramador");
            var _with10 = _with9;
            _with10.AddInParameter(cmd, "@Fecha_ini", DbType.DateTime, datFecha_ini);
            _with10.AddInParameter(cmd, "@Fecha_fin", DbType.DateTime, datFecha_fin);
            _with10.AddInParameter(cmd, "@Cod_Desa", DbType.Int32, intCod_Desa);
            return _with10.ExecuteDataSet(cmd);
        }
	}
}
