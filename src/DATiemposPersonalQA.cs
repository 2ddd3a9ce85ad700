/*
 * Records and queries time entries for QA staff tasks through SQL Server stored procedures, with a
 * new SqlDatabase built from Configuracion.GetConnection on every call. Insert and Delete run
 * their procedure with ExecuteScalar and return the first column of the first row as an int, so
 * their meaning depends on what each procedure selects. Auditoria sends the task key and the
 * modifying user. ObtenerTodos filters by four of the entity's fields and returns the first result
 * table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BE;
using System.Data.Common;
namespace DA
{
    public class DATiemposPersonalQA
    {
        public static int Insert(BETiemposPersonalQA oBE)
        {
            //22/09/2010
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_InsertarTiemposPersonalQA");
            
            oSqlDB.AddInParameter(oDbCm, "@Cod_Tarea", DbType.Int32, oBE.Cod_Tarea);
            oSqlDB.AddInParameter(oDbCm, "@Cod_Aqa", DbType.Int32, oBE.Cod_AQA);
            oSqlDB.AddInParameter(oDbCm, "@Desc_Tarea", DbType.String, oBE.Desc_Tarea);
            oSqlDB.AddInParameter(oDbCm, "@Fec_ini", DbType.DateTime, oBE.Fec_Ini);
            oSqlDB.AddInParameter(oDbCm, "@Fec_fin", DbType.DateTime, oBE.Fec_Fin);
            oSqlDB.AddInParameter(oDbCm, "@Tipo_Tarea", DbType.Int32, oBE.Tipo_Tarea);
            oSqlDB.AddInParameter(oDbCm, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            oSqlDB.AddInParameter(oDbCm, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            // Convert.ToInt32 turns a null scalar into 0, which is what happens when the procedure
            // selects no rows. A DBNull value, however, throws InvalidCastException, so a NULL in
            // the first cell fails instead of giving 0.
            return Convert.ToInt32(oSqlDB.ExecuteScalar(oDbCm));
        }

        //26/10/2010
        public static void Auditoria(int intCod_Tarea, int intUsuario_modificacion)
        {
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_Auditoria_TiemposPersonalQA");
            oSqlDB.AddInParameter(oDbCm, "@Cod_Tarea", DbType.Int32, intCod_Tarea);
            oSqlDB.AddInParameter(oDbCm, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);
            oSqlDB.ExecuteNonQuery(oDbCm);
        }

        /// <summary>
        /// Only Cod_Tarea is read from oBE. The other fields may be left unset when deleting.
        /// </summary>
        public static int Delete(BETiemposPersonalQA oBE)
        {
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_DeleteTiemposPersonalQA");
            
            oSqlDB.AddInParameter(oDbCm, "@Cod_Tarea", DbType.Int32, oBE.Cod_Tarea);
            // The returned number is whatever the procedure selects first. If no row is selected
            // it becomes 0, for the same Convert.ToInt32 reasons as in Insert.
            return Convert.ToInt32(oSqlDB.ExecuteScalar(oDbCm));
        }

        public static DataTable ObtenerTodos(BETiemposPersonalQA oBE)
        {
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_ObtenerTodosTiemposPersonalQA");
            // Cod_Tarea, Cod_AQA and the date range are sent as filters, and how unset values are
            // treated is left to the procedure. The description, the task type and the user fields
            // of oBE are not sent.
            oSqlDB.AddInParameter(oDbCm, "@Cod_Tarea", DbType.Int32, oBE.Cod_Tarea);
            oSqlDB.AddInParameter(oDbCm, "@Cod_Aqa", DbType.Int32, oBE.Cod_AQA);
            oSqlDB.AddInParameter(oDbCm, "@Fec_ini", DbType.DateTime, oBE.Fec_Ini);
            oSqlDB.AddInParameter(oDbCm, "@Fec_fin", DbType.DateTime, oBE.Fec_Fin);
            return oSqlDB.ExecuteDataSet(oDbCm).Tables[0];
        }

    }
}
