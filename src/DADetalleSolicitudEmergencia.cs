/*
 * Replaces the detail rows of an emergency request inside one transaction. IngresoDetalle deletes
 * the existing details and then inserts one row for each DataRow of the supplied table, committing
 * only if every step succeeds. Insert and Delete take the SqlDatabase and DbTransaction from the
 * caller, so they run on the same open connection. ObtenerTodos reads the details back separately
 * on its own connection.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
	
    public class DADetalleSolicitudEmergencia
	{
		
		
        /// <summary>
        /// An empty table still runs the delete and commits, which leaves the request with no
        /// details. Any failure rolls everything back, including a null table or a row missing a
        /// column. It is then rethrown as a plain Exception that carries only the original message.
        /// </summary>
        public static void IngresoDetalle(BE.BEDetalleSolicitudEmergencia oBE, DataTable dt)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);

            using (DbConnection con = database.CreateConnection())
            {

                con.Open();
                DbTransaction oTx = con.BeginTransaction();
                try
                {
                    // The delete must come before the inserts so that rows inserted in this call
                    // are not removed.
                    Delete(oBE, database, oTx);
                    foreach (DataRow dr in dt.Rows)
                    {
                        Insert(dr, oBE.Cod_Sol_Emergencia, database, oTx);
                    }
                    oTx.Commit();

                }
                catch (Exception ex)
                {
                    oTx.Rollback();
                    throw new Exception(ex.Message);
                }
            }
        }
		
		
		/// <summary>
		/// The row must have Cod_Fue, Desc_Cam, Ruta_Origen and Fec_Fue columns, or the indexer
		/// throws. The values go out as the row's own objects. Passing oTx to ExecuteNonQuery runs
		/// the command on the transaction's connection.
		/// </summary>
		public static void Insert(DataRow dr, int intCod_Sol_Emergencia, SqlDatabase sqlClient, DbTransaction oTx)
        {

            DbCommand cmd = sqlClient.GetStoredProcCommand("sp_InsertarDetalleSolicitudEmergencia");
            sqlClient.AddInParameter(cmd, "@Cod_Sol_Emergencia", DbType.Int32, intCod_Sol_Emergencia);
            sqlClient.AddInParameter(cmd, "@Cod_Fue", DbType.Int32, dr["Cod_Fue"]);
            sqlClient.AddInParameter(cmd, "@Desc_Cam", DbType.String, dr["Desc_Cam"]);
            sqlClient.AddInParameter(cmd, "@Ruta_Origen", DbType.String, dr["Ruta_Origen"]);
            sqlClient.AddInParameter(cmd, "@Fec_Fue", DbType.DateTime, dr["Fec_Fue"]);
            sqlClient.ExecuteNonQuery(cmd, oTx);
        }

        /// <summary>
        /// Deletes every detail of the emergency request (Cod_Fue 0 means all of them), inside the
        /// caller's transaction.
        /// </summary>
        public static void Delete(BE.BEDetalleSolicitudEmergencia oBE, SqlDatabase sqlClient, DbTransaction oTx)
        {
            DbCommand cmd = sqlClient.GetStoredProcCommand("sp_deleteDetalleSolicitudEmergencia");
            sqlClient.AddInParameter(cmd, "@Cod_Sol_Emergencia", DbType.Int32, oBE.Cod_Sol_Emergencia);
            sqlClient.AddInParameter(cmd, "@Cod_Fue", DbType.Int32, 0);
            sqlClient.ExecuteNonQuery(cmd, oTx);
        }
		

        /// <summary>
        /// Runs outside any transaction on its own connection and filters only by
        /// Cod_Sol_Emergencia.
        /// </summary>
        public static DataTable ObtenerTodos(BE.BEDetalleSolicitudEmergencia oBE)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var cmd = database.GetStoredProcCommand("sp_ObtenerDetalleSolicitudEmergencia");
            database.AddInParameter(cmd, "@Cod_Sol_Emergencia", DbType.Int32, oBE.Cod_Sol_Emergencia);
            return database.ExecuteDataSet(cmd).Tables[0];
        }
	}
}
