/*
 * Maps BEFuente records to and from stored procedures: an insert, a full update, a status-only
 * update, a delete by Cod_Fue, three lookups that return the first result table, and a date-range
 * report that returns the whole DataSet. Every method opens its own SqlDatabase from
 * Configuracion.GetConnection and sends only input parameters, so calls share no state. Insert and
 * Update bind the same nine value fields, and Update adds Cod_Fue. Those two lists are kept in
 * step, so adding a field to BEFuente means changing both.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using BE;

namespace DA
{
    public class DAFuente
    {
        public static void Insert(BEFuente oBE)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            // Cod_Fue is not sent and the method returns nothing, so this call gives the caller no
            // key for the new row.
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_insertFuente");

            oSQLDatabase.AddInParameter(oDBCommand, "@Nom_Fue", DbType.String, oBE.Nom_Fue);
            oSQLDatabase.AddInParameter(oDBCommand, "@Tipo_Fue", DbType.String, oBE.Tipo_Fue);
            oSQLDatabase.AddInParameter(oDBCommand, "@Ext_Fue", DbType.String, oBE.Ext_Fue);
            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_Version", DbType.Int32, oBE.Nro_Version);
            // DbType.DateTime maps to the SQL Server datetime type. A DateTime.MinValue left in
            // Fec_Ejec or Fec_Pase falls outside that type's range, and SqlClient rejects it when
            // the command runs.
            oSQLDatabase.AddInParameter(oDBCommand, "@Fec_Ejec", DbType.DateTime, oBE.Fec_Ejec);
            oSQLDatabase.AddInParameter(oDBCommand, "@Fec_Pase", DbType.DateTime, oBE.Fec_Pase);
            oSQLDatabase.AddInParameter(oDBCommand, "@Ruta_Destino", DbType.String, oBE.Ruta_Destino);
            oSQLDatabase.AddInParameter(oDBCommand, "@Est_Fue", DbType.Int32, oBE.Est_Fue);
            oSQLDatabase.AddInParameter(oDBCommand, "@Est_Prod", DbType.Int32, oBE.Est_Prod);

            // The library opens and closes the connection inside ExecuteNonQuery, so nothing stays
            // open between calls.
            oSQLDatabase.ExecuteNonQuery(oDBCommand);
        }

        /// <summary>
        /// Update finds the row by Cod_Fue, so every other field, Nom_Fue included, can change.
        /// </summary>
        public static void Update(BEFuente oBE)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_updateFuente");

            // Cod_Fue is the only parameter that Update sends and Insert does not.
            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_Fue", DbType.Int32, oBE.Cod_Fue);
            oSQLDatabase.AddInParameter(oDBCommand, "@Nom_Fue", DbType.String, oBE.Nom_Fue);
            oSQLDatabase.AddInParameter(oDBCommand, "@Tipo_Fue", DbType.String, oBE.Tipo_Fue);
            oSQLDatabase.AddInParameter(oDBCommand, "@Ext_Fue", DbType.String, oBE.Ext_Fue);
            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_Version", DbType.Int32, oBE.Nro_Version);
            oSQLDatabase.AddInParameter(oDBCommand, "@Fec_Ejec", DbType.DateTime, oBE.Fec_Ejec);
            oSQLDatabase.AddInParameter(oDBCommand, "@Fec_Pase", DbType.DateTime, oBE.Fec_Pase);
            oSQLDatabase.AddInParameter(oDBCommand, "@Ruta_Destino", DbType.String, oBE.Ruta_Destino);
            oSQLDatabase.AddInParameter(oDBCommand, "@Est_Fue", DbType.Int32, oBE.Est_Fue);
            oSQLDatabase.AddInParameter(oDBCommand, "@Est_Prod", DbType.Int32, oBE.Est_Prod);

            oSQLDatabase.ExecuteNonQuery(oDBCommand);
        }

        /// <summary>
        /// Sends only Cod_Fue and Est_Fue, so a status can change without building a full BEFuente.
        /// Every other field is left out of the call.
        /// </summary>
        public static void ActualizarEstadoFuente(int intCod_Fue, int intEst_Fue)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ActualizarEstadoFuente");

            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_Fue", DbType.Int32, intCod_Fue);
            oSQLDatabase.AddInParameter(oDBCommand, "@Est_Fue", DbType.Int32, intEst_Fue);         

            oSQLDatabase.ExecuteNonQuery(oDBCommand);

        }

        /// <summary>
        /// Only oBE.Cod_Fue is read here; the rest of the object may be left unset.
        /// </summary>
        public static void Delete(BEFuente oBE)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_deleteFuente");

            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_Fue", DbType.Int32, oBE.Cod_Fue);
            oSQLDatabase.ExecuteNonQuery(oDBCommand);
        }

        public static DataTable ObtenerTodos(string strCriterio)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ObtenerTodosFuente");

            // strCriterio goes through as a typed String parameter, so its text reaches the
            // procedure as a value and is not spliced into SQL here.
            oSQLDatabase.AddInParameter(oDBCommand, "@criterio", DbType.String, strCriterio);           

            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }
        public static DataTable ObtenerTodosxRDC(string strCriterio,int intCod_Sol)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ObtenerTodosFuentexRDC");

            oSQLDatabase.AddInParameter(oDBCommand, "@criterio", DbType.String, strCriterio);
            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_Sol", DbType.Int32, intCod_Sol);

            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }

        public static DataTable ObtenerUno(int Cod_Fue)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ObtenerUnoFuente");

            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_Fue", DbType.Int32, Cod_Fue);

            // No row-count check is made here, so the caller receives the first table exactly as
            // the procedure fills it.
            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }

        /// <summary>
        /// Unlike the lookups, this returns the whole DataSet, so callers can read every result set
        /// the report produces. Both dates are passed unchanged, with no check that datFecha_ini
        /// comes before datFecha_fin.
        /// </summary>
        public static DataSet ReporteFuentesMasUtilizados(DateTime datFecha_ini,DateTime datFecha_fin){
            
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ReporteFuentesMasUtilizados");

            oSQLDatabase.AddInParameter(oDBCommand, "@Fecha_ini", DbType.DateTime, datFecha_ini);
            oSQLDatabase.AddInParameter(oDBCommand, "@Fecha_fin", DbType.DateTime, datFecha_fin);

            return oSQLDatabase.ExecuteDataSet(oDBCommand);
        }
    }
}
