/*
 * Handles emergency requests and their reversal details through stored procedures: an insert
 * returning a scalar, an audit call, separate updates for state, results and reversal
 * observations, a filtered list and a date-range report. Every method creates its own SqlDatabase
 * from BE.Configuracion.GetConnection and runs one command. A state change and a results update
 * made together are therefore two independent round trips with no transaction. Write methods
 * discard the affected-row count, so a key that matches no row is not reported by these methods.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DA
{
    public class DASolicitudEmergencia
    {
        public static int Insert(BE.BESolicitudEmergencia oBE)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_InsertarSolicitudEmergencia");


            // The request code is sent as an input even on insert, and the value returned below
            // comes from whatever the procedure selects.
            db.AddInParameter(dbCommand, "@Cod_Sol_Emergencia", DbType.Int32, oBE.Cod_Sol_Emergencia);

            db.AddInParameter(dbCommand, "@Desc_Mot", DbType.String, oBE.Desc_Mot);

            db.AddInParameter(dbCommand, "@Est_Sol_Eme", DbType.Int32, oBE.Est_Sol_Eme);

            db.AddInParameter(dbCommand, "@Fec_Comp", DbType.DateTime, oBE.Fec_Comp);

            db.AddInParameter(dbCommand, "@Resultados", DbType.String, oBE.Resultados);

            db.AddInParameter(dbCommand, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);

            db.AddInParameter(dbCommand, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            // Convert.ToInt32 gives 0 for a null result, when the procedure selects no row, and
            // throws for a DBNull value.
            return Convert.ToInt32(db.ExecuteScalar(dbCommand));

        }


        /// <summary>
        /// Sends the request code and the modifying user only, and what the procedure stores is not
        /// set here.
        /// </summary>
        public static void Auditoria(int intCod_Sol_Emergencia, int intUsuario_modificacion)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_Auditoria_SolicitudEmergencia");


            db.AddInParameter(dbCommand, "@Cod_Sol_Emergencia", DbType.Int32, intCod_Sol_Emergencia);

            db.AddInParameter(dbCommand, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);

            db.ExecuteNonQuery(dbCommand);

        }

        public static void Insert_DetalleSolicitudReversa(int intCod_Sol_Reversa, int intCod_Fue, DateTime datFec_Nue, DateTime datFec_Ant)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_InsertDetalleSolicitudReversa");


            db.AddInParameter(dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);

            db.AddInParameter(dbCommand, "@Cod_Fue", DbType.Int32, intCod_Fue);

            db.AddInParameter(dbCommand, "@Fec_Nueva", DbType.DateTime, datFec_Nue);

            db.AddInParameter(dbCommand, "@Fec_Ant", DbType.DateTime, datFec_Ant);


            db.ExecuteNonQuery(dbCommand);

        }

        /// <summary>
        /// Sends only the new state value. Actualiza_Resultados changes the results text through a
        /// different procedure.
        /// </summary>
        public static void Actualiza_Estado(int intCod_Sol_Emergencia, int intEst_Sol_Eme)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_ActualizarEstadoSolicitudEmergencia");


            db.AddInParameter(dbCommand, "@Cod_Sol_Emergencia", DbType.Int32, intCod_Sol_Emergencia);

            db.AddInParameter(dbCommand, "@Est_Sol_Eme", DbType.Int32, intEst_Sol_Eme);


            db.ExecuteNonQuery(dbCommand);

        }
        public static void Actualiza_Resultados(int intCod_Sol_Emergencia, string strResultados)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_ActualizarResultadosSolicitudEmergencia");

            db.AddInParameter(dbCommand, "@Cod_Sol_Emergencia", DbType.Int32, intCod_Sol_Emergencia);

            db.AddInParameter(dbCommand, "@Resultados", DbType.String, strResultados);

            db.ExecuteNonQuery(dbCommand);

        }
        /// <summary>
        /// Keyed by a reversal request code rather than an emergency request code, like
        /// Insert_DetalleSolicitudReversa.
        /// </summary>
        public static void Actualiza_Observaciones(int intCod_Sol_Reversa, string strObservaciones)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_ActualizarObservacionesSolicitudReversa");
             

            db.AddInParameter(dbCommand, "@Cod_Sol_Reversa", DbType.Int32, intCod_Sol_Reversa);

            db.AddInParameter(dbCommand, "@Observaciones", DbType.String, strObservaciones);


            db.ExecuteNonQuery(dbCommand);

        }
        /// <summary>
        /// Sends both filters as given, and how a value such as 0 is treated is left to the
        /// procedure. Returns only the first result table.
        /// </summary>
        public static DataTable ObtenerTodos(int intCod_Sol_Emergencia, int intEstado)
        {
            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerTodosSolicitudEmergencia");

            db.AddInParameter(dbCommand, "@Cod_Sol_Emergencia", DbType.Int32, intCod_Sol_Emergencia);
            db.AddInParameter(dbCommand, "@Est_Sol_Eme", DbType.Int32, intEstado);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Returns the whole DataSet rather than Tables[0], so every result set the report
        /// procedure produces reaches the caller. The two dates go in as DateTime bounds.
        /// </summary>
        public static DataSet ReportePasesEmergencia(DateTime datFecha_ini, DateTime datFecha_fin)
        {
            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ReportePasesEmergencia");

            db.AddInParameter(dbCommand, "@Fecha_ini", DbType.DateTime, datFecha_ini);
            db.AddInParameter(dbCommand, "@Fecha_fin", DbType.DateTime, datFecha_fin);
            

            return db.ExecuteDataSet(dbCommand);
        }

    }
}
