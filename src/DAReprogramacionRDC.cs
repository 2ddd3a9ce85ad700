/*
 * Wraps the stored procedures for ReprogramacionRDC records: insert, audit entry, listing by a
 * criterion, the Motivos list, single lookup and a date-range report. Every method builds a fresh
 * SqlDatabase from Configuracion.GetConnection and a DbCommand for a single procedure, adds named
 * input parameters and executes. Calls share no state and need no particular order. Writers return
 * nothing, and readers return the first DataTable or, for the report, the full DataSet.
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
    public class DAReprogramacionRDC
    {
        public static void Insert(BEReprogramacionRDC  oBE)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);

            // ExecuteNonQuery's result is discarded, so nothing the procedure computes or
            // generates is read back. @Cod_Rep is sent exactly as held in the object.
            DbCommand cmd = database.GetStoredProcCommand("sp_InsertarReprogramacionRDC");

            database.AddInParameter(cmd, "@Cod_Rep", DbType.Int32, oBE.Cod_Rep);
            database.AddInParameter(cmd, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);  
            database.AddInParameter(cmd, "@Cod_AQA", DbType.Int32, oBE.Cod_AQA);
            database.AddInParameter(cmd, "@Total_Dias", DbType.Int32, oBE.Total_Dias);
            // Fec_MaxRDC and the start/end pairs for the Amb, Pqa, Pusu and pp suffixes are each
            // bound as DbType.DateTime. A value outside SQL Server's datetime range fails when the
            // command executes, not when the parameter is added.
            database.AddInParameter(cmd, "@Fec_MaxRDC", DbType.DateTime, oBE.Fec_MaxRDC);
            database.AddInParameter(cmd, "@Fec_Ini_Amb", DbType.DateTime, oBE.Fec_Ini_Amb); 
            database.AddInParameter(cmd, "@Fec_Fin_Amb", DbType.DateTime, oBE.Fec_Fin_Amb);
            database.AddInParameter(cmd, "@Fec_Ini_Pqa", DbType.DateTime, oBE.Fec_Ini_Pqa);
            database.AddInParameter(cmd, "@Fec_Fin_Pqa", DbType.DateTime, oBE.Fec_Fin_Pqa);
            database.AddInParameter(cmd, "@Fec_Ini_Pusu", DbType.DateTime, oBE.Fec_Ini_Pusu);
            database.AddInParameter(cmd, "@Fec_Fin_Pusu", DbType.DateTime, oBE.Fec_Fin_Pusu);
            database.AddInParameter(cmd, "@Fec_Ini_pp", DbType.DateTime, oBE.Fec_Ini_pp);
            database.AddInParameter(cmd, "@Fec_Fin_pp", DbType.DateTime, oBE.Fec_Fin_pp);
            database.AddInParameter(cmd, "@Fec_Nvo_Comp", DbType.DateTime, oBE.Fec_Nvo_Comp);
            database.AddInParameter(cmd, "@Id_Mot", DbType.Int32, oBE.Id_Mot);  
            database.AddInParameter(cmd, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            database.AddInParameter(cmd, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            database.ExecuteNonQuery(cmd);

        }

        /// <summary>
        /// Sends only the record code and the modifying user, and what the audit stores is decided
        /// inside sp_Auditoria_ReprogramacionRDC. Exceptions from the procedure propagate
        /// unchanged.
        /// </summary>
        public static void Auditoria(int intCod_Rep, int intUsuario_modificacion)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);
            DbCommand cmd = database.GetStoredProcCommand("sp_Auditoria_ReprogramacionRDC");

            database.AddInParameter(cmd, "@Cod_Rep", DbType.Int32, intCod_Rep);
            database.AddInParameter(cmd, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);

            database.ExecuteNonQuery(cmd);
        }

        public static DataTable ObtenerTodos(int intCriterio)
        {

            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerTodosReprogramacionRDC");

            // The single criterion is bound to @criterio, and its meaning is defined by the
            // procedure.
            database.AddInParameter(cmd, "@criterio", DbType.Int32, intCriterio);

            return database.ExecuteDataSet(cmd).Tables[0];

        }

        /// <summary>
        /// Takes no parameters, so every caller gets the same list. If no rows exist, the result is
        /// an empty table.
        /// </summary>
        public static DataTable ObtenerMotivosReprogramacion()
        {

            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerMotivosReprogramacion");
 
            return database.ExecuteDataSet(cmd).Tables[0];

        }

        public static DataTable ObtenerUno(int intCod_Rep)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerUnoReprogramacionRDC");
            database.AddInParameter(cmd, "@Cod_Rep", DbType.Int32, intCod_Rep);
            return database.ExecuteDataSet(cmd).Tables[0];
        }

        /// <summary>
        /// Both bounds are passed with their time part. Whether the end date is inclusive is
        /// decided by the procedure, and the full DataSet is returned so callers can read every
        /// result set of the report.
        /// </summary>
        public static DataSet ReporteReprogramacionRDC(DateTime datFecha_ini, DateTime datFecha_fin) 
        {

            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ReporteReprogramacionRDC");

            database.AddInParameter(cmd, "@Fecha_ini", DbType.DateTime, datFecha_ini);
            database.AddInParameter(cmd, "@Fecha_fin", DbType.DateTime, datFecha_fin);
            return database.ExecuteDataSet(cmd);

        }

    }
}
