/*
 * Creates, updates, deletes and reads Rdc detail rows, with one stored procedure per operation.
 * Insert sends the same fields as Update except Cod_Rdc. Update, Delete and ObtenerUno all send
 * Cod_Rdc, and ObtenerTodos takes no filter. Each call creates its own SqlDatabase and connection,
 * so the operations are independent and no transaction groups them.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
	
    public class DADetalleRdc
	{
		
		/// <summary>
		/// Cod_Rdc is not sent and nothing is returned, so this method gives the caller no key for
		/// the inserted row. It would have to be read back with ObtenerTodos.
		/// </summary>
		public static void Insert (BE.BEDetalleRdc oBE)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_insertDetalleRdc");
            database.AddInParameter(cmd, "@Cod_Fue", DbType.Int32, oBE.Cod_Fue);
            database.AddInParameter(cmd, "@Version", DbType.Int32, oBE.Version);
            database.AddInParameter(cmd, "@Ruta_Origen", DbType.String, oBE.Ruta_Origen);
            database.AddInParameter(cmd, "@Fec_Fue", DbType.DateTime, oBE.Fec_Fue);
            database.AddInParameter(cmd, "@Desc_Cam_Fue", DbType.String, oBE.Desc_Cam_Fue);
            database.ExecuteNonQuery(cmd);
        }

		/// <summary>
		/// Sends Cod_Rdc together with every field Insert sends, so the caller must fill all of
		/// them. An unset property goes out with its default value.
		/// </summary>
		public static void Update(BE.BEDetalleRdc oBE)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_updateDetalleRdc");
            database.AddInParameter(cmd, "@Cod_Rdc", DbType.Int32, oBE.Cod_Rdc);
            database.AddInParameter(cmd, "@Cod_Fue", DbType.Int32, oBE.Cod_Fue);
            database.AddInParameter(cmd, "@Version", DbType.Int32, oBE.Version);
            database.AddInParameter(cmd, "@Ruta_Origen", DbType.String, oBE.Ruta_Origen);
            database.AddInParameter(cmd, "@Fec_Fue", DbType.DateTime, oBE.Fec_Fue);
            database.AddInParameter(cmd, "@Desc_Cam_Fue", DbType.String, oBE.Desc_Cam_Fue);
            database.ExecuteNonQuery(cmd);
        }

		/// <summary>
		/// Only Cod_Rdc is read from the entity and every other property is ignored, so an entity
		/// with just the key set is enough.
		/// </summary>
		public static void Delete(BE.BEDetalleRdc oBE)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_deleteDetalleRdc");
            database.AddInParameter(cmd, "@Cod_Rdc", DbType.Int32, oBE.Cod_Rdc);
            database.ExecuteNonQuery(cmd);
        }
		

		/// <summary>
		/// No parameters are added, so the result is whatever the procedure returns unfiltered,
		/// taken as its first table.
		/// </summary>
		public static DataTable ObtenerTodos()
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ObtenerTodosDetalleRdc");
            return database.ExecuteDataSet(cmd).Tables[0];
        }
		
		
		/// <summary>
		/// Takes the whole entity but reads only Cod_Rdc. Tables[0] throws if the procedure returns
		/// no result set.
		/// </summary>
		public static DataTable ObtenerUno(BE.BEDetalleRdc oBE)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ObtenerUnoDetalleRdc");
            database.AddInParameter(cmd, "@Cod_Rdc", DbType.Int32, oBE.Cod_Rdc);
            return database.ExecuteDataSet(cmd).Tables[0];
        }
    }
}
