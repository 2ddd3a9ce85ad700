/*
 * Data-access helpers for plan records. Each static method builds a SqlDatabase from
 * Configuracion.GetConnection, wraps one stored procedure in a DbCommand, binds input parameters
 * by name and runs it. No state is kept between calls: every method creates its own Database
 * object, and Enterprise Library opens and closes the connection inside each Execute call. Insert
 * returns the scalar the procedure selects, Auditoria runs without a result, and the Obtener
 * methods return either a DataTable or a whole DataSet.
 */
using System;
using System.Data.SqlClient;
using System.Data;

using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using BE;

namespace DA
{
    public class DAPlanPrueba
    {
        /// <summary>
        /// Returns the first column of the first row from sp_insertPlanPrueba, converted to int.
        /// Convert.ToInt32 turns a null result into 0, while a DBNull value or non-numeric text
        /// throws.
        /// </summary>
        public static int Insert(BEPlanPrueba oBE)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);

            // Names given to AddInParameter must match the parameters declared by
            // sp_insertPlanPrueba. SqlClient binds stored procedure parameters by name, so the
            // order of these calls does not matter.
            DbCommand cmd = database.GetStoredProcCommand("sp_insertPlanPrueba");
            database.AddInParameter(cmd, "@Cod_Plan", DbType.Int32, oBE.Cod_Plan);
            database.AddInParameter(cmd, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);
            database.AddInParameter(cmd, "@Avance_Real", DbType.Int32, oBE.Avance_Real);
            database.AddInParameter(cmd, "@Avance_Planif", DbType.Int32, oBE.Avance_Planif);

            // The six dates and the six Ava values below are grouped by the suffixes F1, F2 and
            // F3, and each is sent as its own parameter with no check here that a start date
            // precedes its end date.
            database.AddInParameter(cmd, "@Fec_Ini_F1", DbType.DateTime, oBE.Fec_Ini_F1);
            database.AddInParameter(cmd, "@Fec_Fin_F1", DbType.DateTime, oBE.Fec_Fin_F1);
            database.AddInParameter(cmd, "@Fec_Ini_F2", DbType.DateTime, oBE.Fec_Ini_F2);
            database.AddInParameter(cmd, "@Fec_Fin_F2", DbType.DateTime, oBE.Fec_Fin_F2);
            database.AddInParameter(cmd, "@Fec_Ini_F3", DbType.DateTime, oBE.Fec_Ini_F3);
            database.AddInParameter(cmd, "@Fec_Fin_F3", DbType.DateTime, oBE.Fec_Fin_F3);
            database.AddInParameter(cmd, "@Ava_Real_F1", DbType.Int32, oBE.Ava_Real_F1);
            database.AddInParameter(cmd, "@Ava_Plan_F1", DbType.Int32, oBE.Ava_Plan_F1);
            database.AddInParameter(cmd, "@Ava_Real_F2", DbType.Int32, oBE.Ava_Real_F2);
            database.AddInParameter(cmd, "@Ava_Plan_F2", DbType.Int32, oBE.Ava_Plan_F2);
            database.AddInParameter(cmd, "@Ava_Real_F3", DbType.Int32, oBE.Ava_Real_F3);
            database.AddInParameter(cmd, "@Ava_Plan_F3", DbType.Int32, oBE.Ava_Plan_F3);

            database.AddInParameter(cmd, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            database.AddInParameter(cmd, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);


            return Convert.ToInt32(database.ExecuteScalar(cmd));

        }

        /// <summary>
        /// Runs sp_Auditoria_PlanPrueba for one plan code and modifying user and ignores the
        /// affected-row count. Errors raised by the procedure reach the caller as exceptions,
        /// because nothing here catches them.
        /// </summary>
        public static void Auditoria(int intCod_Plan, int intUsuario_modificacion)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);
            DbCommand cmd = database.GetStoredProcCommand("sp_Auditoria_PlanPrueba");

            database.AddInParameter(cmd, "@Cod_Plan", DbType.Int32, intCod_Plan);
            database.AddInParameter(cmd, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);

            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Returns only the first table of the result. If the procedure yields no result set at
        /// all, Tables[0] throws IndexOutOfRangeException.
        /// </summary>
        public static DataTable ObtenerTodosPlanPrueba(int intCriterio)
        {

            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerTodosPlanPrueba");

            database.AddInParameter(cmd, "@criterio", DbType.Int32, intCriterio);

            return database.ExecuteDataSet(cmd).Tables[0];

        }

        /// <summary>
        /// Unlike the other readers, this returns the whole DataSet, so every result set the
        /// procedure produces reaches the caller, who picks tables by index.
        /// </summary>
        public static DataSet ObtenerFechasMaximas(int intCodPlan, int intFase)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerFechasMaximas");
            database.AddInParameter(cmd, "@CodPlan", DbType.Int32, intCodPlan);
            database.AddInParameter(cmd, "@Fase", DbType.Int32, intFase);
            
            return database.ExecuteDataSet(cmd);
        }

        public static DataTable ObtenerUnoPlanPrueba(int intCodPlan)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerUnoPlanPrueba");
            database.AddInParameter(cmd, "@Cod_Plan", DbType.Int32, intCodPlan);
            return database.ExecuteDataSet(cmd).Tables[0];
        }

    }
}
