using System;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
	
    /// <summary>
    /// Data access for revision details. Each call runs on its own connection and outside any
    /// transaction.
    /// </summary>
    public class DADetalleRdc
	{
		
		/// <summary>
		/// Cod_Rdc is not sent, so the procedure must produce the new key itself.
		/// </summary>
		public static void Insert (BE.BEDetalleRdc oBE)
        {
            var _with1 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with1.GetStoredProcCommand("sp_insertDetalleRdc");
            var _with2 = _with1;
            _with2.AddInParameter(cmd, "@Cod_Fue", DbType.Int32, oBE.Cod_Fue);
            _with2.AddInParameter(cmd, "@Version", DbType.Int32, oBE.Version);
            _with2.AddInParameter(cmd, "@Ruta_Origen", DbType.String, oBE.Ruta_Origen);
            _with2.AddInParameter(cmd, "@Fec_Fue", DbType.DateTime, oBE.Fec_Fue);
            _with2.AddInParameter(cmd, "@Desc_Cam_Fue", DbType.String, oBE.Desc_Cam_Fue);
            _with2.ExecuteNonQuery(cmd);
        }

		/// <summary>
		/// Cod_Rdc selects the row to change. The other values replace what is stored.
		/// </summary>
		public static void Update(BE.BEDetalleRdc oBE)
        {
            var _with3 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with3.GetStoredProcCommand("sp_updateDetalleRdc");
            var _with4 = _with3;
            _with4.AddInParameter(cmd, "@Cod_Rdc", DbType.Int32, oBE.Cod_Rdc);
            _with4.AddInParameter(cmd, "@Cod_Fue", DbType.Int32, oBE.Cod_Fue);
            _with4.AddInParameter(cmd, "@Version", DbType.Int32, oBE.Version);
            _with4.AddInParameter(cmd, "@Ruta_Origen", DbType.String, oBE.Ruta_Origen);
            _with4.AddInParameter(cmd, "@Fec_Fue", DbType.DateTime, oBE.Fec_Fue);
            _with4.AddInParameter(cmd, "@Desc_Cam_Fue", DbType.String, oBE.Desc_Cam_Fue);
            _with4.ExecuteNonQuery(cmd);
        }

		/// <summary>
		/// Deletes by Cod_Rdc alone; the other fields of oBE are ignored.
		/// </summary>
		public static void Delete(BE.BEDetalleRdc oBE)
        {
            var _with5 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with5.GetStoredProcCommand("sp_deleteDetalleRdc");
            var _with6 = _with5;
            _with6.AddInParameter(cmd, "@Cod_Rdc", DbType.Int32, oBE.Cod_Rdc);
            _with6.ExecuteNonQuery(cmd);
        }
		

		/// <summary>
		/// Takes no filter and returns every row from the first result set.
		/// </summary>
		public static System.Data.DataTable ObtenerTodos()
        {
            var _with7 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with7.GetStoredProcCommand("sp_ObtenerTodosDetalleRdc");
            var _with8 = _with7;
            return _with8.ExecuteDataSet(cmd).Tables[0];
        }
		
		
		/// <summary>
		/// Only oBE.Cod_Rdc is read. An unknown key gives an empty table rather than an exception.
		/// </summary>
		public static System.Data.DataTable ObtenerUno(BE.BEDetalleRdc oBE)
        {
            var _with9 = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = _with9.GetStoredProcCommand("sp_ObtenerUnoDetalleRdc");
            var _with10 = _with9;
            _with10.AddInParameter(cmd, "@Cod_Rdc", DbType.Int32, oBE.Cod_Rdc);
            return _with10.ExecuteDataSet(cmd).Tables[0];
        }
    }
}
