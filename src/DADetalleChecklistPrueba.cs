using System;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
	
    /// <summary>
    /// Data access for test checklist details.
    /// </summary>
    public class DADetalleChecklistPrueba
	{
		
		
        /// <summary>
        /// Each call inserts one checklist case row, keyed by Nro_Check and Nro_Caso.
        /// </summary>
        public static void Insert(BE.BEDetalleChecklistPrueba oBE)
        {
            var _with1 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with1.GetStoredProcCommand("sp_insertDetalleChecklistPrueba");
            var _with2 = _with1;
            _with2.AddInParameter(cmd, "@Nro_Check", DbType.Int32, oBE.Nro_Check);
            _with2.AddInParameter(cmd, "@Nro_Caso", DbType.Int32, oBE.Nro_Caso);
            _with2.AddInParameter(cmd, "@Fecha_Prueba", DbType.DateTime, oBE.Fecha_Prueba);
            _with2.AddInParameter(cmd, "@Desc_Caso", DbType.String, oBE.Desc_Caso);
            _with2.AddInParameter(cmd, "@Datos_Prueba", DbType.String, oBE.Datos_Prueba);
            _with2.AddInParameter(cmd, "@Resul_Espe", DbType.String, oBE.Resul_Espe);
            _with2.AddInParameter(cmd, "@Criticidad", DbType.Int32, oBE.Criticidad);
            _with2.AddInParameter(cmd, "@Estado", DbType.Int32, oBE.Estado);
            _with2.AddInParameter(cmd, "@Obs", DbType.String, oBE.Obs);
            _with2.AddInParameter(cmd, "@Ruta_Doc_Pruebas", DbType.String, oBE.Ruta_Doc_Pruebas);
            _with2.ExecuteNonQuery(cmd);
        }
		
		
		/// <summary>
		/// Returns the cases for one checklist number. The table is empty if none exist.
		/// </summary>
		public static System.Data.DataTable ObtenerDetalleChecklistPrueba(int intCheckId)
        {
            var _with3 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with3.GetStoredProcCommand("sp_ObtenerDetalleChecklistPrueba");
            var _with4 = _with3;
            _with4.AddInParameter(cmd, "@Nro_Check", DbType.Int32, intCheckId);
            return _with4.ExecuteDataSet(cmd).Tables[0];
        }
	}
}
