/*
 * Wraps the stored procedures behind Solicitud records: insert, audit, three listings, a
 * presentation query, a single lookup and several updates of state, reason, Cod_JP and schedule
 * data. Each static method is self-contained. It creates a SqlDatabase from
 * Configuracion.GetConnection, prepares one stored procedure command, binds named input parameters
 * and runs it with ExecuteNonQuery or ExecuteDataSet. No fields are shared, so methods can be
 * called in any order. The three listings take the same pair of filters and differ only in the
 * procedure they call.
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
    public class DASolicitud
    {
        public static void Insert(BESolicitud  oBE)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_InsertarSolicitud");

            // The row-count result of ExecuteNonQuery is not returned, so the caller cannot tell
            // from this method whether a row was written.
            database.AddInParameter(cmd, "@Cod_Sol", DbType.Int32, oBE.Cod_Sol);
            database.AddInParameter(cmd, "@Fec_Cam", DbType.DateTime, oBE.Fec_Cam);
            database.AddInParameter(cmd, "@Fec_Sol", DbType.DateTime, oBE.Fec_Sol);
            // Desc_Cam and Mot_Cam are bound as DbType.String, which SqlClient sends as Unicode
            // text.
            database.AddInParameter(cmd, "@Desc_Cam", DbType.String, oBE.Desc_Cam);
            database.AddInParameter(cmd, "@Mot_Cam", DbType.String, oBE.Mot_Cam);
            database.AddInParameter(cmd, "@Est_Sol", DbType.Int32, oBE.Est_Sol);
            database.AddInParameter(cmd, "@Cod_CCNN", DbType.Int32, oBE.Cod_CCNN);
            database.AddInParameter(cmd, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            database.AddInParameter(cmd, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            database.ExecuteNonQuery(cmd);

        }

        /// <summary>
        /// Records an audit entry for one request and one modifying user. The procedure decides
        /// what is stored.
        /// </summary>
        public static void Auditoria(int intCod_Sol, int intUsuario_modificacion)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);
            DbCommand cmd = database.GetStoredProcCommand("sp_Auditoria_Solicitud");

            database.AddInParameter(cmd, "@Cod_Sol", DbType.Int32, intCod_Sol);
            database.AddInParameter(cmd, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);

            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// This overload runs sp_AsignarTiempoDesarrollo with the Dias_Desa value, the development,
        /// documentation and QA-send dates, and the Esp_Tec_Desa text. The four-argument overload
        /// further down runs a different procedure, sp_ActualizarTiempoDesarrollo, so the two are
        /// not interchangeable.
        /// </summary>
        public static void ActualizarTiempoDesarrollo(BESolicitud oBE)
        {

            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_AsignarTiempoDesarrollo");


            database.AddInParameter(cmd, "@Cod_Sol", DbType.Int32, oBE.Cod_Sol);
            database.AddInParameter(cmd, "@Dias_Desa", DbType.Int32, oBE.Dias_Desa);
            database.AddInParameter(cmd, "@Ini_Desa", DbType.DateTime, oBE.Ini_Desa);
            database.AddInParameter(cmd, "@Fin_Desa", DbType.DateTime, oBE.Fin_Desa);
            database.AddInParameter(cmd, "@Ini_Doc", DbType.DateTime, oBE.Ini_Doc);
            database.AddInParameter(cmd, "@Fin_Doc", DbType.DateTime, oBE.Fin_Doc);
            database.AddInParameter(cmd, "@Fec_Env_QA", DbType.DateTime, oBE.Fec_Env_QA);
            database.AddInParameter(cmd, "@Esp_Tec_Desa", DbType.String, oBE.Esp_Tec_Desa);

             database.ExecuteNonQuery(cmd);
        }

        public static DataTable ObtenerTodosConCapacity(int intCriterio, int Est_Sol)
        {

            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerTodosSolicitudconCapacity");

            database.AddInParameter(cmd, "@SolicitudId", DbType.Int32, intCriterio);
            database.AddInParameter(cmd, "@Est_Sol", DbType.Int32, Est_Sol);
            return database.ExecuteDataSet(cmd).Tables[0];
      
        }

        /// <summary>
        /// Same filters as ObtenerTodosConCapacity. If the procedure returns no result set,
        /// Tables[0] throws IndexOutOfRangeException.
        /// </summary>
        public static DataTable ObtenerTodos(int intCriterio, int Est_Sol)
        {

            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerTodosSolicitud");

            database.AddInParameter(cmd, "@SolicitudId", DbType.Int32, intCriterio);
            database.AddInParameter(cmd, "@Est_Sol", DbType.Int32, Est_Sol);
            return database.ExecuteDataSet(cmd).Tables[0];
        }

        public static DataTable ObtenerTodosConGantt(int intCriterio, int Est_Sol)
        {

            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerTodosSolicitudConGantt");

            database.AddInParameter(cmd, "@SolicitudId", DbType.Int32, intCriterio);
            database.AddInParameter(cmd, "@Est_Sol", DbType.Int32, Est_Sol);
            return database.ExecuteDataSet(cmd).Tables[0];
        }

        public static DataTable ObtenerUno(int Cod_Sol)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerUnoSolicitud");
            database.AddInParameter(cmd, "@Cod_Sol", DbType.Int32, Cod_Sol);
            return database.ExecuteDataSet(cmd).Tables[0];
        }

        public static void ActualizarEstadoSolicitud(int Cod_Sol, int Est_Sol)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);
            DbCommand cmd = database.GetStoredProcCommand("sp_ActualizarEstadoSolicitud");
            database.AddInParameter(cmd, "@Cod_Sol", DbType.Int32, Cod_Sol);
            database.AddInParameter(cmd, "@Est_Sol", DbType.Int32, Est_Sol);

            database.ExecuteNonQuery(cmd);

        }

        /// <summary>
        /// State and reason text travel in one call, so sp_ActualizarMotivoSolicitud receives both
        /// together rather than through two separate updates.
        /// </summary>
        public static void ActualizarMotivoSolicitud(int Cod_Sol, int Est_Sol, string strMotivo)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);
            DbCommand cmd = database.GetStoredProcCommand("sp_ActualizarMotivoSolicitud");
            database.AddInParameter(cmd, "@CodSol", DbType.Int32, Cod_Sol);
            database.AddInParameter(cmd, "@Estado", DbType.Int32, Est_Sol);
            database.AddInParameter(cmd, "@Motivo", DbType.String, strMotivo);

            database.ExecuteNonQuery(cmd);

        }

        /// <summary>
        /// Binds the request code and the Cod_JP value. The affected-row count is discarded, so a
        /// code with no matching request goes unnoticed here.
        /// </summary>
        public static void ActualizarJPSolicitud(int Cod_Sol, int Cod_JP)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);
              
             DbCommand cmd = database.GetStoredProcCommand("sp_ActualizarJPSolicitud");

             database.AddInParameter(cmd, "@Cod_Sol", DbType.Int32, Cod_Sol);
             database.AddInParameter(cmd, "@Cod_JP", DbType.Int32, Cod_JP);

                        

             database.ExecuteNonQuery(cmd);
        }

        public static DataTable ObtenerPresentarSolicitud(int intCriterio)
        {

            Database database = new SqlDatabase(Configuracion.GetConnection);

            DbCommand cmd = database.GetStoredProcCommand("sp_ObtenerPresentarSolicitud");

            database.AddInParameter(cmd, "@SolicitudId", DbType.Int32, intCriterio);
 
            return database.ExecuteDataSet(cmd).Tables[0];
        }

        public static void ActualizarTiempoDesarrollo(int Cod_Sol, int Est_Sol, string strEspecTecnicas,int intCodDesa)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);
            DbCommand cmd = database.GetStoredProcCommand("sp_ActualizarTiempoDesarrollo");
            database.AddInParameter(cmd, "@CodSol", DbType.Int32, Cod_Sol);
            database.AddInParameter(cmd, "@Estado", DbType.Int32, Est_Sol);
            database.AddInParameter(cmd, "@EspecTecnicas", DbType.String, strEspecTecnicas);

            database.AddInParameter(cmd, "@CodDesa", DbType.String, intCodDesa);

            database.ExecuteNonQuery(cmd);

        }

        /// <summary>
        /// Updates one request through sp_ActualizarTiempoQA with the intJefeQA value and a new
        /// state. Like the other writers, it returns nothing and lets database errors propagate to
        /// the caller.
        /// </summary>
        public static void ActualizarTiempoQA(int Cod_Sol, int intJefeQA, int intEstado)
        {
            Database database = new SqlDatabase(Configuracion.GetConnection);
            DbCommand cmd = database.GetStoredProcCommand("sp_ActualizarTiempoQA");
            database.AddInParameter(cmd, "@CodSol", DbType.Int32, Cod_Sol);
            database.AddInParameter(cmd, "@JefeQA", DbType.String, intJefeQA);
            database.AddInParameter(cmd, "@Estado", DbType.Int32, intEstado);
            database.ExecuteNonQuery(cmd);
        }
    }
}
