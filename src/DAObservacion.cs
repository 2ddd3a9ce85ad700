/*
 * Stores and reads Observacion records through six stored procedures: an insert that returns an
 * int, an audit call keyed by Cod_InfObs, three lookups that return the first result table, and a
 * report that returns the full DataSet for a date range and a @modulo value. Each method builds
 * its own SqlDatabase from Configuracion.GetConnection and runs independently. Callers that need
 * both Insert and Auditoria must sequence the two calls themselves.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using BE;

namespace DA
{
    public class DAObservacion
    {
        public static int Insert(BEObservacion oBE)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            // All nine parameters are Int32, including the five Nro_ counts, so BEObservacion must
            // supply an int-convertible value for each.
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_insertObservacion");

            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_InfObs", DbType.Int32, oBE.Cod_InfObs);
            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);
            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_Obs", DbType.Int32, oBE.Nro_Obs);
            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_ContCamb", DbType.Int32, oBE.Nro_ContCamb);
            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_Pend", DbType.Int32, oBE.Nro_Pend);
            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_Soluc", DbType.Int32, oBE.Nro_Soluc);
            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_NoAplica", DbType.Int32, oBE.Nro_NoAplica);
            oSQLDatabase.AddInParameter(oDBCommand, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            oSQLDatabase.AddInParameter(oDBCommand, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);            

            // Convert.ToInt32 maps a missing scalar (no row) to 0 and throws InvalidCastException
            // on a NULL column value. Callers therefore see 0 only when the procedure selects no
            // row.
            return Convert.ToInt32(oSQLDatabase.ExecuteScalar(oDBCommand));

        }

        public static void Auditoria(int intCod_InfObs, int intUsuario_modificacion)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_Auditoria_Observacion");

            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_InfObs", DbType.Int32, intCod_InfObs);
            oSQLDatabase.AddInParameter(oDBCommand, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);

            oSQLDatabase.ExecuteNonQuery(oDBCommand);
        }

        public static DataTable ObtenerTodos(int intCodRDC)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ObtenerTodosObservacion");

            // The Cod_RDC argument is sent as an Int32 under the name @criterio, so the
            // procedure's parameter must carry that name.
            oSQLDatabase.AddInParameter(oDBCommand, "@criterio", DbType.Int32, intCodRDC);

            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }
        public static DataTable ObtenerUnoObservacion(int intCodInfObs)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ObtenerUnoObservacion");

            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_InfObs", DbType.Int32, intCodInfObs);

            // Returns the first result table for one Cod_InfObs rather than a single row.
            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }

        public static DataTable ObtenerUnoObservacionXCodRDC(int intCodRDC)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            // Same shape as ObtenerUnoObservacion, but keyed by @Cod_RDC instead of @Cod_InfObs.
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ObtenerUnoObservacionXCodRDC");

            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_RDC", DbType.Int32, intCodRDC);

            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }

        public static DataSet ReporteMotivoDevoluciones(DateTime datFecha_ini, DateTime datFecha_fin,int intmodulo)
        {

            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ReporteMotivoDevoluciones");

            oSQLDatabase.AddInParameter(oDBCommand, "@Fecha_ini", DbType.DateTime, datFecha_ini);
            oSQLDatabase.AddInParameter(oDBCommand, "@Fecha_fin", DbType.DateTime, datFecha_fin);
            oSQLDatabase.AddInParameter(oDBCommand, "@modulo", DbType.Int32, intmodulo);

            // Returns the whole DataSet, so the caller can read every result set of the report.
            // Neither the dates nor intmodulo are validated here.
            return oSQLDatabase.ExecuteDataSet(oDBCommand);
        }
    }
}
