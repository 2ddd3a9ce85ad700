/*
 * Stores and reads test-case detail rows of a checklist through two stored procedures. Each method
 * builds its own SqlDatabase from the configured connection string, so the calls share no state
 * and need no order. Insert maps the entity's properties one-to-one onto procedure parameters, and
 * the reader returns the first result table for one checklist number.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
	
    public class DADetalleChecklistPrueba
	{
		
		
        /// <summary>
        /// ExecuteNonQuery opens and closes its own connection for this one call, so the insert is
        /// not part of any wider transaction and takes effect on its own.
        /// </summary>
        public static void Insert(BE.BEDetalleChecklistPrueba oBE)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_insertDetalleChecklistPrueba");
            database.AddInParameter(cmd, "@Nro_Check", DbType.Int32, oBE.Nro_Check);
            database.AddInParameter(cmd, "@Nro_Caso", DbType.Int32, oBE.Nro_Caso);
            database.AddInParameter(cmd, "@Fecha_Prueba", DbType.DateTime, oBE.Fecha_Prueba);
            database.AddInParameter(cmd, "@Desc_Caso", DbType.String, oBE.Desc_Caso);
            database.AddInParameter(cmd, "@Datos_Prueba", DbType.String, oBE.Datos_Prueba);
            database.AddInParameter(cmd, "@Resul_Espe", DbType.String, oBE.Resul_Espe);
            database.AddInParameter(cmd, "@Criticidad", DbType.Int32, oBE.Criticidad);
            database.AddInParameter(cmd, "@Estado", DbType.Int32, oBE.Estado);
            database.AddInParameter(cmd, "@Obs", DbType.String, oBE.Obs);
            database.AddInParameter(cmd, "@Ruta_Doc_Pruebas", DbType.String, oBE.Ruta_Doc_Pruebas);
            database.ExecuteNonQuery(cmd);
        }
		
		
		public static DataTable ObtenerDetalleChecklistPrueba(int intCheckId)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ObtenerDetalleChecklistPrueba");
            database.AddInParameter(cmd, "@Nro_Check", DbType.Int32, intCheckId);
            // Tables[0] throws IndexOutOfRangeException if the procedure returns no result set at
            // all. A result set with no rows gives an empty table instead.
            return database.ExecuteDataSet(cmd).Tables[0];
        }
	}
}
