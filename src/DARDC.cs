/*
 * Data access for RDC records and their related requests, details, reports and QA lists, done
 * entirely through SQL Server stored procedures called with Enterprise Library's SqlDatabase.
 * Every method is static and builds its database object from BE.Configuracion.GetConnection, adds
 * typed input parameters by name, and then runs a non-query, returns a scalar as int, returns the
 * first DataTable, or returns the whole DataSet. IngresoRDC is the one multi-step write. It opens
 * a single connection and transaction and passes both to Insert, Delete, ActualizarEstadoSolicitud
 * and InsertDRDC in that order, committing only if every step succeeds. Every other method runs
 * its one command without a caller-supplied transaction.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;

namespace DA
{
    /// <summary>
    /// Stateless static class with no fields, so concurrent callers share nothing but the
    /// configured connection string.
    /// </summary>
    public class DARDC
    {
        /// <summary>
        /// Saves one RDC header plus its detail rows as a single unit of work. The key returned by
        /// Insert is reused by Delete and by every detail insert. If dt has no rows, only the
        /// header, the delete and the request state change are committed. A null dt throws inside
        /// the inner try, so the header insert is rolled back.
        /// </summary>
        public static void IngresoRDC(BE.BERDC oBERDC, DataTable dt)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            // CreateConnection returns an unopened connection, which is why Open is called
            // explicitly below before a transaction can be started.
            var oConn = database.CreateConnection();

            try
            {
                // Open sits outside the inner try. If it fails, no transaction exists to roll
                // back, and only the finally block runs.
                oConn.Open();

                // With this local transaction pending, SqlClient rejects commands on this
                // connection that are not enlisted in it, so each helper below must receive oTx.
                DbTransaction oTx = oConn.BeginTransaction();

                try
                {
                    // intRDC is whatever the insert procedure returns as its first column. That
                    // value, not oBERDC.Cod_Rdc, keys the following steps.
                    int intRDC = Insert(oBERDC, database, oTx);

                    // Runs sp_deleteRDC for the new key before any detail rows are inserted, so
                    // none of the rows added in this method exist yet when it runs.
                    Delete(intRDC, database, oTx);

                    // Sets the linked request, oBERDC.Cod_Sol, to the fixed state value 12 inside
                    // the same transaction, so the state change is undone together with the header
                    // if a later detail insert fails.
                    ActualizarEstadoSolicitud(oBERDC.Cod_Sol, 12, database, oTx);

                    foreach (DataRow dr in dt.Rows)
                    {
                        // One procedure call per row. A row missing one of the expected columns
                        // throws, and the whole unit is rolled back.
                        InsertDRDC(dr, intRDC, database, oTx);
                    }

                    // Commit is reached only after every row has been written. Nothing before this
                    // point is visible as committed.
                    oTx.Commit();
                }
                catch (Exception ex)
                {
                    // If Rollback itself throws, that exception propagates instead of the wrapped
                    // one below.
                    oTx.Rollback();
                    // Callers receive a plain Exception carrying only the message text. The
                    // original exception type and stack trace are not attached.
                    throw new Exception(ex.Message);
                }
            }
            finally
            {
                // Runs on both success and failure paths, closing the connection opened above.
                if (oConn != null) oConn.Dispose();
            }
        }

        /// <summary>
        /// Inserts the RDC header through sp_insertRDC using the caller's transaction, mapping 33
        /// properties of oBE to parameters. The result is the scalar the procedure returns. If it
        /// returns no rows, ExecuteScalar yields null and Convert.ToInt32(null) gives 0. A DBNull
        /// result throws InvalidCastException instead.
        /// </summary>
        public static int Insert(BE.BERDC oBE, SqlDatabase sqlClient, DbTransaction oTx)
        {
            var dbCommand = sqlClient.GetStoredProcCommand("sp_insertRDC");
            // Parameter names must match the procedure's signature exactly. Order here does not
            // matter because they are bound by name.
            sqlClient.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, oBE.Cod_Rdc); 
            sqlClient.AddInParameter(dbCommand, "@Cod_Sol", DbType.Int32, oBE.Cod_Sol); 
            sqlClient.AddInParameter(dbCommand, "@Asunto_Rdc", DbType.String, oBE.Asunto_Rdc); 
            sqlClient.AddInParameter(dbCommand, "@Tip_Cam", DbType.Int32, oBE.Tip_Cam); 
            sqlClient.AddInParameter(dbCommand, "@Desc_Cam", DbType.String, oBE.Desc_Cam); 
            sqlClient.AddInParameter(dbCommand, "@Imp_Cam", DbType.String, oBE.Imp_Cam); 
            sqlClient.AddInParameter(dbCommand, "@Mot_Cam", DbType.String, oBE.Mot_Cam); 
            sqlClient.AddInParameter(dbCommand, "@Fec_Pase", DbType.DateTime, oBE.Fec_Pase); 
            sqlClient.AddInParameter(dbCommand, "@Cod_Cla", DbType.Int32, oBE.Cod_Cla); 
            sqlClient.AddInParameter(dbCommand, "@Cod_Sati", DbType.Int32, oBE.Cod_Sati); 
            sqlClient.AddInParameter(dbCommand, "@Cond_Prev", DbType.String, oBE.Cond_Prev); 
            sqlClient.AddInParameter(dbCommand, "@Cam_Cont_Oper", DbType.String, oBE.Cam_Cont_Oper); 
            sqlClient.AddInParameter(dbCommand, "@Cam_Dba", DbType.String, oBE.Cam_Dba); 
            sqlClient.AddInParameter(dbCommand, "@Cam_Sop_Tec", DbType.String, oBE.Cam_Sop_Tec); 
            sqlClient.AddInParameter(dbCommand, "@Cam_Ing_Sist", DbType.String, oBE.Cam_Ing_Sist); 
            sqlClient.AddInParameter(dbCommand, "@Act_Pos_Cam", DbType.String, oBE.Act_Pos_Cam); 
            sqlClient.AddInParameter(dbCommand, "@Plan_Vue_Atras", DbType.String, oBE.Plan_Vue_Atras); 
            sqlClient.AddInParameter(dbCommand, "@Man_Tec", DbType.String, oBE.Man_Tec); 
            sqlClient.AddInParameter(dbCommand, "@Man_Usu", DbType.String, oBE.Man_Usu); 
            sqlClient.AddInParameter(dbCommand, "@Pru_Unit", DbType.String, oBE.Pru_Unit); 
            sqlClient.AddInParameter(dbCommand, "@Doc_Otro", DbType.String, oBE.Doc_Otro); 
            sqlClient.AddInParameter(dbCommand, "@Est_Rdc", DbType.Int32, oBE.Est_Rdc);
            sqlClient.AddInParameter(dbCommand, "@Cod_CCNN", DbType.Int32, oBE.Cod_CCNN);
            sqlClient.AddInParameter(dbCommand, "@Cod_JP", DbType.Int32, oBE.Cod_JP);
            sqlClient.AddInParameter(dbCommand, "@Cod_JQA", DbType.Int32, oBE.Cod_JQA);
            sqlClient.AddInParameter(dbCommand, "@Cod_Desa", DbType.Int32, oBE.Cod_Desa);
            sqlClient.AddInParameter(dbCommand, "@Cod_AQA", DbType.Int32, oBE.Cod_AQA);
            sqlClient.AddInParameter(dbCommand, "@Cod_Usu", DbType.Int32, oBE.Cod_Usu);
            sqlClient.AddInParameter(dbCommand, "@NroIter", DbType.Int32, oBE.NroIter);
            sqlClient.AddInParameter(dbCommand, "@usuario_creacion", DbType.Int32, oBE.Usuario_creacion);
            sqlClient.AddInParameter(dbCommand, "@usuario_modificacion", DbType.Int32, oBE.Usuario_modificacion); 
            sqlClient.AddInParameter(dbCommand, "@fecha_creacion", DbType.DateTime, oBE.fecha_creacion); 
            sqlClient.AddInParameter(dbCommand, "@fecha_modificacion", DbType.DateTime, oBE.fecha_modificacion);

            // Uses the ExecuteScalar overload that takes the transaction, so the command runs on
            // the transaction's connection rather than opening a new one.
            return Convert.ToInt32(sqlClient.ExecuteScalar(dbCommand, oTx));
        }

        /// <summary>
        /// Inserts one detail row for header intRDC. It reads the columns Cod_Fue, Version,
        /// Ruta_Origen, Fec_Fue and Desc_Cam_Fue by name. A missing column throws
        /// ArgumentException, and a DBNull cell is sent as SQL NULL.
        /// </summary>
        public static void InsertDRDC(DataRow dr, int intRDC, SqlDatabase sqlClient, DbTransaction oTx)
        {
            var dbCommand = sqlClient.GetStoredProcCommand("sp_insertDetalleRdc");
            // The header key comes from the argument, not from the row, so every detail row is
            // attached to the header just inserted.
            sqlClient.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, intRDC);
            sqlClient.AddInParameter(dbCommand, "@Cod_Fue", DbType.Int32, dr["Cod_Fue"]);
            sqlClient.AddInParameter(dbCommand, "@Version", DbType.Int32, dr["Version"]);
            sqlClient.AddInParameter(dbCommand, "@Ruta_Origen", DbType.String, dr["Ruta_Origen"]);
            sqlClient.AddInParameter(dbCommand, "@Fec_Fue", DbType.DateTime, dr["Fec_Fue"]);
            sqlClient.AddInParameter(dbCommand, "@Desc_Cam_Fue", DbType.String, dr["Desc_Cam_Fue"]);
            sqlClient.ExecuteNonQuery(dbCommand, oTx);
        }

        /// <summary>
        /// Sets a request's state inside the caller's transaction. IngresoRDC is the caller shown
        /// here, and it always passes 12.
        /// </summary>
        public static void ActualizarEstadoSolicitud(int Cod_Sol, int Est_Sol, SqlDatabase sqlClient, DbTransaction oTx)
        {
            var dbCommand = sqlClient.GetStoredProcCommand("sp_ActualizarEstadoSolicitud");
            sqlClient.AddInParameter(dbCommand, "@Cod_Sol", DbType.Int32, Cod_Sol);
            sqlClient.AddInParameter(dbCommand, "@Est_Sol", DbType.Int32, Est_Sol);
            sqlClient.ExecuteNonQuery(dbCommand, oTx);
        }

        /// <summary>
        /// Runs the audit procedure on its own connection outside any transaction. IngresoRDC does
        /// not call it, so a caller must invoke it separately, and it commits independently of any
        /// RDC write.
        /// </summary>
        public static void Auditoria(int intCod_Rdc, int intUsuario_modificacion)
        {
            var sqlclient = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = sqlclient.GetStoredProcCommand("sp_Auditoria_RDC");
            sqlclient.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, intCod_Rdc);
            sqlclient.AddInParameter(dbCommand, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);
            sqlclient.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Runs sp_deleteRDC within the caller's transaction. Which rows it removes for Cod_Rdc is
        /// decided entirely by the procedure.
        /// </summary>
        public static void Delete(int Cod_Rdc, SqlDatabase sqlClient, DbTransaction oTx)
        {
            var dbCommand = sqlClient.GetStoredProcCommand("sp_deleteRDC");
            sqlClient.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            sqlClient.ExecuteNonQuery(dbCommand, oTx);
        }

        /// <summary>
        /// Returns only the first result set. If the procedure returns none, Tables[0] throws
        /// IndexOutOfRangeException. Many read methods below follow this same pattern.
        /// </summary>
        public static DataTable ObtenerTodosLogueados(int Cod_Usu, int Cod_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerTodosLogueados");
            database.AddInParameter(dbCommand, "@Cod_Usu", DbType.Int32, Cod_Usu);
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerRDCPorEstado(int Cod_Usu, int Cod_Rdc, int intEstado)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerRDCPorEstado");
            database.AddInParameter(dbCommand, "@Cod_Usu", DbType.Int32, Cod_Usu);
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            database.AddInParameter(dbCommand, "@Estado", DbType.Int32, intEstado);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerTodosRDCTentativas(int Cod_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerTodosRDCTentativas");
            database.AddInParameter(dbCommand, "@criterio", DbType.Int32, Cod_Rdc);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Returns the first result set of sp_ObtenerDetalleRDC for one RDC.
        /// </summary>
        public static DataTable ObtenerDetalleRDC(int Cod_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerDetalleRDC");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Returns the whole DataSet, so a report consumer can read every result set the procedure
        /// produces, not just the first.
        /// </summary>
        public static DataSet RDCReporte(int Cod_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("RDCReporte");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            return database.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Returns the first result set of the RDCMails procedure for one RDC.
        /// </summary>
        public static DataTable RDCMails(int Cod_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("RDCMails");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Passes both dates unchanged. Whether the range includes its end points and how
        /// time-of-day is handled is decided by the procedure. The full DataSet is returned.
        /// </summary>
        public static DataSet ReporteHistorialRDCxAnalistaQA(DateTime datFecha_ini, DateTime datFecha_fin, int intCod_AQA)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ReporteHistorialRDCxAnalistaQA");
            database.AddInParameter(dbCommand, "@Fecha_ini", DbType.DateTime, datFecha_ini);
            database.AddInParameter(dbCommand, "@Fecha_fin", DbType.DateTime, datFecha_fin);
            database.AddInParameter(dbCommand, "@Cod_AQA", DbType.Int32, intCod_AQA);
            return database.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Returns the first result set of sp_ObtenerUnoRDC.
        /// </summary>
        public static DataTable ObtenerUno(int Cod_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerUnoRDC");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Updates the RDC state as a single autocommitted command, independent of any transaction
        /// in IngresoRDC.
        /// </summary>
        public static void ActualizarEstadoRDC(int Cod_Rdc, int Est_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ActualizarEstadoRDC");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            database.AddInParameter(dbCommand, "@Est_Rdc", DbType.Int32, Est_Rdc);
            database.ExecuteNonQuery(dbCommand);
        }

        public static void ActualizarMotivoRDC(int Cod_Rdc, int Est_Rdc, string strMotivo)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ActualizarMotivoRDC");
            database.AddInParameter(dbCommand, "@CodRDC", DbType.Int32, Cod_Rdc);
            database.AddInParameter(dbCommand, "@Estado", DbType.Int32, Est_Rdc);
            database.AddInParameter(dbCommand, "@Motivo", DbType.String, strMotivo);
            database.ExecuteNonQuery(dbCommand);
        }

        public static DataTable ObtenerContenidoRDCPorCodRDC(int Cod_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerContenidoRDCPorCodRDC");
            database.AddInParameter(dbCommand, "@CodRDC", DbType.Int32, Cod_Rdc);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Both the criterion and the RDC code are forwarded to sp_ObtenerTodosRDC, which
        /// interprets them.
        /// </summary>
        public static DataTable ObtenerTodosRDC(int intCriterio, int Cod_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerTodosRDC");
            database.AddInParameter(dbCommand, "@criterio", DbType.Int32, intCriterio);
            database.AddInParameter(dbCommand, "@Cod_RDC", DbType.Int32, Cod_Rdc);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Returns the actions row set for a user and RDC. ActualizarAccionesRDCPorPerfil writes to
        /// the same procedure family with the same two keys.
        /// </summary>
        public static DataTable ObtenerAccionesRDCPorPerfil(int intUsuarioId, int Cod_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerAccionesRDCPorPerfil");
            database.AddInParameter(dbCommand, "@UsuarioId", DbType.Int32, intUsuarioId);
            database.AddInParameter(dbCommand, "@Cod_RDC", DbType.Int32, Cod_Rdc);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static void ActualizarEvaluacionRDC(int intTipoEvaluacion, int Cod_Rdc, string strEvaluacion)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ActualizarEvaluacionRDC");
            database.AddInParameter(dbCommand, "@tipoevaluacion", DbType.Int32, intTipoEvaluacion);
            database.AddInParameter(dbCommand, "@rdc", DbType.Int32, Cod_Rdc);
            database.AddInParameter(dbCommand, "@evaluacion", DbType.String, strEvaluacion);
            database.ExecuteNonQuery(dbCommand);
        }

        public static DataTable ObtenerTodosRDCQA(int intCriterio)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerTodosRDCQA");
            database.AddInParameter(dbCommand, "@criterio", DbType.Int32, intCriterio);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerTodosPruebaQA(int intCriterio)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerTodosPruebaQA");
            database.AddInParameter(dbCommand, "@criterio", DbType.Int32, intCriterio);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerTodosContenidoRDCQA(int intCriterio)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerTodosContenidoRDCQA");
            database.AddInParameter(dbCommand, "@criterio", DbType.Int32, intCriterio);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerTodosPruebaUsuario(int intCriterio)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ObtenerTodosPruebaUsuario");
            database.AddInParameter(dbCommand, "@criterio", DbType.Int32, intCriterio);
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Reassigns the people codes of an RDC in one command. All seven values are always sent,
        /// so a caller changing one must supply the current values for the rest.
        /// </summary>
        public static void ActualizarDatosRDC(int intCodRDC, int intCodAQA, int intCodCCNN, int intCodJP, int intCodJQA, int intCodUsu, int intCodDesa)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ActualizarDatosRDC");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, intCodRDC);
            database.AddInParameter(dbCommand, "@Cod_AQA", DbType.Int32, intCodAQA);
            database.AddInParameter(dbCommand, "@Cod_CCNN", DbType.Int32, intCodCCNN);
            database.AddInParameter(dbCommand, "@Cod_JP", DbType.Int32, intCodJP);
            database.AddInParameter(dbCommand, "@Cod_JQA", DbType.Int32, intCodJQA);
            database.AddInParameter(dbCommand, "@Cod_Usu", DbType.Int32, intCodUsu);
            database.AddInParameter(dbCommand, "@Cod_Desa", DbType.Int32, intCodDesa);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Writes the state, the production date and the text field in one command.
        /// dtFechaPaseProduccion is a non-nullable DateTime, so a value is always sent.
        /// </summary>
        public static void ActualizarPaseProduccion(int intCodRDC, int intEstado, DateTime dtFechaPaseProduccion, string strConsiderar)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ActualizarPaseProduccion");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, intCodRDC);
            database.AddInParameter(dbCommand, "@Estado", DbType.Int32, intEstado);
            database.AddInParameter(dbCommand, "@FechaPaseProduccion", DbType.DateTime, dtFechaPaseProduccion);
            database.AddInParameter(dbCommand, "@AConsiderar", DbType.String, strConsiderar);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Stores change and result text for an RDC. intTipo selects the variant, and its meaning
        /// lies in the procedure.
        /// </summary>
        public static void ActualizarPaseRDC(int intCodRDC, int intTipo, string strCambios, string strResultados)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ActualizarPaseRDC");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, intCodRDC);
            database.AddInParameter(dbCommand, "@Tipo", DbType.Int32, intTipo);
            database.AddInParameter(dbCommand, "@Cambios", DbType.String, strCambios);
            database.AddInParameter(dbCommand, "@Desc_Resultados", DbType.String, strResultados);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Saves per-user action results for an RDC, including a path string for observations, in a
        /// single autocommitted command.
        /// </summary>
        public static void ActualizarAccionesRDCPorPerfil(int intUsuarioId, int intCodRDC, string strCambios, string strResultados, int intEstResultados, string strRuta_Observaciones)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ActualizarAccionesRDCPorPerfil");
            database.AddInParameter(dbCommand, "@UsuarioId", DbType.Int32, intUsuarioId);
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, intCodRDC);
            database.AddInParameter(dbCommand, "@Cambios", DbType.String, strCambios);
            database.AddInParameter(dbCommand, "@Resultados", DbType.String, strResultados);
            database.AddInParameter(dbCommand, "@Est_Resultados", DbType.Int32, intEstResultados);
            database.AddInParameter(dbCommand, "@Ruta_Observaciones", DbType.String, strRuta_Observaciones);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns the procedure's scalar as int. An empty result gives 0 via
        /// Convert.ToInt32(null), and a DBNull result throws.
        /// </summary>
        public static int ValidarAccionesRDC(int intCod_RDC)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ValidarAccionesRDC");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, intCod_RDC);
            return Convert.ToInt32(database.ExecuteScalar(dbCommand));
        }

        /// <summary>
        /// Sends the date range unchanged and returns the scalar as int. As above, an empty result
        /// set gives 0.
        /// </summary>
        public static int ValidarRangosFechas(int intCod_RDC, DateTime dtFec_Ini, DateTime dtFec_Fin)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_Validar_Rangos_Fechas");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, intCod_RDC);
            database.AddInParameter(dbCommand, "@Fec_ini", DbType.DateTime, dtFec_Ini);
            database.AddInParameter(dbCommand, "@Fec_fin", DbType.DateTime, dtFec_Fin);

            return Convert.ToInt32(database.ExecuteScalar(dbCommand));
        }

        public static void ActualizarAccionTomarRDC(int Cod_Rdc, string strAccionTomar)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ActualizarAccionTomarRDC");
            database.AddInParameter(dbCommand, "@CodRDC", DbType.Int32, Cod_Rdc);
            database.AddInParameter(dbCommand, "@Accion_Tomar", DbType.String, strAccionTomar);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Only the RDC code is sent. The date written is chosen by the procedure itself, not
        /// passed from here.
        /// </summary>
        public static void ActualizarFechaEnvioQA(int Cod_Rdc)
        {
            var database = new SqlDatabase(BE.Configuracion.GetConnection);
            var dbCommand = database.GetStoredProcCommand("sp_ActualizarFechaEnvioQA");
            database.AddInParameter(dbCommand, "@Cod_Rdc", DbType.Int32, Cod_Rdc);
            database.ExecuteNonQuery(dbCommand);
        }
    }
}
