/*
 * Writes and reads the detail rows of a test plan through two stored procedures, and each call
 * opens its own SqlDatabase from BE.Configuracion.GetConnection. Insert copies every field of a
 * BEDetallePlanPrueba into a parameter and returns nothing, so any key the procedure creates is
 * not reported back. ObtenerDetallePlanPrueba reads the rows back by plan code.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
    public class DADetallePlanPrueba
    {
        /// <summary>
        /// Thirteen inputs are bound by name, with their types fixed here: the two dates as
        /// DateTime, the task description, test environment and observation text as String, and the
        /// rest as Int32.
        /// </summary>
        public static void Insert(BE.BEDetallePlanPrueba oBE)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_insertDetallePlanPrueba");


            db.AddInParameter(dbCommand, "@Cod_Plan", DbType.Int32, oBE.Cod_Plan);

            db.AddInParameter(dbCommand, "@Fase", DbType.Int32, oBE.Fase);

            db.AddInParameter(dbCommand, "@Cod_Subfase", DbType.Int32, oBE.Cod_Subfase);

            db.AddInParameter(dbCommand, "@Cod_Tarea", DbType.Int32, oBE.Cod_Tarea);

            db.AddInParameter(dbCommand, "@Fec_ini", DbType.DateTime, oBE.Fec_ini);

            db.AddInParameter(dbCommand, "@Fec_Fin", DbType.DateTime, oBE.Fec_Fin);

            db.AddInParameter(dbCommand, "@Duracion", DbType.Int32, oBE.Duracion);

            db.AddInParameter(dbCommand, "@Desc_Tarea", DbType.String, oBE.Desc_Tarea);

            db.AddInParameter(dbCommand, "@Amb_Prueba", DbType.String, oBE.Amb_Prueba);

            db.AddInParameter(dbCommand, "@Estado", DbType.Int32, oBE.Estado);

            db.AddInParameter(dbCommand, "@Avance_Real", DbType.Int32, oBE.Avance_Real);

            db.AddInParameter(dbCommand, "@Avance_Planif", DbType.Int32, oBE.Avance_Planif);

            db.AddInParameter(dbCommand, "@Obs", DbType.String, oBE.Obs);

            db.ExecuteNonQuery(dbCommand);

        }

        public static DataTable ObtenerDetallePlanPrueba(int intCodPlan)
        {
            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerDetallePlanPrueba");

            db.AddInParameter(dbCommand,"@Cod_Plan", DbType.Int32, intCodPlan);

            // Only the first result table is returned, and any later ones are dropped.
            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

    }
}
