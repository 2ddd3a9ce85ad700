/*
 * Wraps three stored procedures for ContenidoRDC records: one writes a row, one records an audit
 * call for a Nro_Check, and one reads rows back for a Cod_RDC. Each static method builds its own
 * SqlDatabase from Configuracion.GetConnection, so the methods share no state and need no call
 * order. No transaction ties an Insert to a later Auditoria call, so each one succeeds or fails on
 * its own.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using BE;

namespace DA
{
    public class DAContenidoRDC
    {
        public static void Insert(BEContenidoRDC oBE)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            // The parameter names below must match the procedure's own. All fifteen are sent as
            // Int32, including the ten Rspta values, so every BE field must convert to an int.
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_InsertarContenidoRDC");

            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_Check", DbType.Int32, oBE.Nro_Check);
            oSQLDatabase.AddInParameter(oDBCommand, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);
            oSQLDatabase.AddInParameter(oDBCommand, "@Rspta1", DbType.Int32, oBE.Rspta1);
            oSQLDatabase.AddInParameter(oDBCommand, "@Rspta2", DbType.Int32, oBE.Rspta2);
            oSQLDatabase.AddInParameter(oDBCommand, "@Rspta3", DbType.Int32, oBE.Rspta3);
            oSQLDatabase.AddInParameter(oDBCommand, "@Rspta4", DbType.Int32, oBE.Rspta4);
            oSQLDatabase.AddInParameter(oDBCommand, "@Rspta5", DbType.Int32, oBE.Rspta5);
            oSQLDatabase.AddInParameter(oDBCommand, "@Rspta6", DbType.Int32, oBE.Rspta6);
            oSQLDatabase.AddInParameter(oDBCommand, "@Rspta7", DbType.Int32, oBE.Rspta7);
            oSQLDatabase.AddInParameter(oDBCommand, "@Rspta8", DbType.Int32, oBE.Rspta8);
            oSQLDatabase.AddInParameter(oDBCommand, "@Rspta9", DbType.Int32, oBE.Rspta9);
            oSQLDatabase.AddInParameter(oDBCommand, "@Rspta10", DbType.Int32, oBE.Rspta10);
            oSQLDatabase.AddInParameter(oDBCommand, "@Estado", DbType.Int32, oBE.Estado);
            oSQLDatabase.AddInParameter(oDBCommand, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            oSQLDatabase.AddInParameter(oDBCommand, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            // The row count that ExecuteNonQuery returns is discarded. A SQL error surfaces to the
            // caller as an exception.
            oSQLDatabase.ExecuteNonQuery(oDBCommand);

        }

        public static void Auditoria(int intNro_Check, int intUsuario_modificacion)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_Auditoria_ContenidoRDC");

            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_Check", DbType.Int32, intNro_Check);
            oSQLDatabase.AddInParameter(oDBCommand, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);

            oSQLDatabase.ExecuteNonQuery(oDBCommand);
        }

        public static DataTable ObtenerContenidoRDCPorCodRDC(int intCodRDC)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ObtenerContenidoRDCPorCodRDC");

            oSQLDatabase.AddInParameter(oDBCommand, "@CodRDC", DbType.Int32, intCodRDC);

            // ExecuteDataSet fills a disconnected DataSet, and only its first table is returned.
            // Indexing Tables[0] throws if the procedure yields no result set.
            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }
    }
}
