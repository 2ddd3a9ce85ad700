/*
 * Persists and reads Gantt schedule rows for a request through SQL Server stored procedures. Each
 * static method opens its own SqlDatabase from Configuracion.GetConnection, builds one procedure
 * command with typed input parameters and executes it, so no state carries over between calls.
 * Insert and Auditoria run non-queries. ObtenerTodos and ObtenerUno return only the first result
 * table, leaving column handling to the caller. The calls have no required order, apart from the
 * row having to exist before it can be read or audited.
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
    public class DAGantt
    {
        /// <summary>
        /// Binds all nineteen values from oBE. Most are start and end DateTime pairs for
        /// development, documentation, QA setup, QA testing, user testing and the final phase. The
        /// two Int32 totals, Total_Desa and Total_QA, are passed as given and are not computed from
        /// those dates here. Cod_Gant is supplied by the caller rather than generated and read
        /// back.
        /// </summary>
        public static void Insert(BEGantt oBE)
        {
            //22/09/2010
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_InsertarGantt");
            oSqlDB.AddInParameter(oDbCm, "@Cod_Gant", DbType.Int32, oBE.Cod_Gant);
            oSqlDB.AddInParameter(oDbCm, "@Cod_Sol", DbType.Int32, oBE.Cod_Sol);
            oSqlDB.AddInParameter(oDbCm, "@Ini_Desa", DbType.DateTime, oBE.Ini_Desa);
            oSqlDB.AddInParameter(oDbCm, "@Fin_Desa", DbType.DateTime, oBE.Fin_Desa);
            oSqlDB.AddInParameter(oDbCm, "@Ini_Doc", DbType.DateTime, oBE.Ini_Doc);
            oSqlDB.AddInParameter(oDbCm, "@Fin_Doc", DbType.DateTime, oBE.Fin_Doc);
            oSqlDB.AddInParameter(oDbCm, "@Fec_Env_QA", DbType.DateTime, oBE.Fec_Env_QA);
            oSqlDB.AddInParameter(oDbCm, "@Total_Desa", DbType.Int32, oBE.Total_Desa);
            oSqlDB.AddInParameter(oDbCm, "@Ini_Hab_Qa", DbType.DateTime, oBE.Ini_Hab_Qa);
            oSqlDB.AddInParameter(oDbCm, "@Fin_Hab_QA", DbType.DateTime, oBE.Fin_Hab_QA);
            oSqlDB.AddInParameter(oDbCm, "@Ini_Pru_QA", DbType.DateTime, oBE.Ini_Pru_QA);
            oSqlDB.AddInParameter(oDbCm, "@Fin_Pru_QA", DbType.DateTime, oBE.Fin_Pru_QA);
            oSqlDB.AddInParameter(oDbCm, "@Ini_Pru_Usu", DbType.DateTime, oBE.Ini_Pru_Usu);
            oSqlDB.AddInParameter(oDbCm, "@Fin_Pru_Usu", DbType.DateTime, oBE.Fin_Pru_Usu);
            oSqlDB.AddInParameter(oDbCm, "@Total_QA", DbType.Int32, oBE.Total_QA);
            oSqlDB.AddInParameter(oDbCm, "@Ini_PP", DbType.DateTime, oBE.Ini_PP);
            oSqlDB.AddInParameter(oDbCm, "@Fin_PP", DbType.DateTime, oBE.Fin_PP);
            oSqlDB.AddInParameter(oDbCm, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            oSqlDB.AddInParameter(oDbCm, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            // The library opens and closes the connection for this single call, so a failure
            // leaves nothing open. Exceptions propagate to the caller unchanged.
            oSqlDB.ExecuteNonQuery(oDbCm);
        }

        //26/10/2010
        public static void Auditoria(int intCod_Gant, int intUsuario_modificacion)
        {
            // Passes only the Gantt key and the modifying user to the audit procedure. The caller
            // decides when an audit entry is written.
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_Auditoria_Gantt");
            oSqlDB.AddInParameter(oDbCm, "@Cod_Gant", DbType.Int32, intCod_Gant);
            oSqlDB.AddInParameter(oDbCm, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);
            oSqlDB.ExecuteNonQuery(oDbCm);
        }

        public static DataTable ObtenerTodos(int intCodGantt)
        {
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_ObtenerTodosGantt");

            // Only the first result set is returned. An empty result still yields a table with
            // zero rows, but a procedure that returns no result set makes Tables[0] throw.
            return oSqlDB.ExecuteDataSet(oDbCm).Tables[0];
        }

		public static DataTable ObtenerUno(int intCodGantt)
        {
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_ObtenerUnoGantt");
            // Looks the row up by Cod_Gant alone. A missing key gives an empty table rather than
            // null or an exception, as long as the procedure still selects its columns.
            oSqlDB.AddInParameter(oDbCm, "@Cod_Gant", DbType.Int32, intCodGantt);

            return oSqlDB.ExecuteDataSet(oDbCm).Tables[0];
        }
    }
}
