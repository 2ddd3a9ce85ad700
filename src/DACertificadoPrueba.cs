/*
 * Maps certificate-test records onto SQL Server stored procedures. Each static method builds its
 * own SqlDatabase from the connection string in Configuracion.GetConnection, wraps one named
 * procedure in a command, binds its arguments as typed input parameters and runs it. No state is
 * shared between calls, so the methods can be used in any order. Writes return nothing, and reads
 * hand back ADO.NET tables that the caller must interpret by column name.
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
    public class DACertificadoPrueba
    {
        /// <summary>
        /// Every property of oBE is sent, including Cod_Certi, so the caller must supply the key
        /// and nothing is read back. Errors raised by the procedure come out as exceptions from
        /// ExecuteNonQuery.
        /// </summary>
        public static void Insert(BECertificadoPrueba oBE)
        {
            //22/09/2010
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_insertCertificadoPrueba");
            oSqlDB.AddInParameter(oDbCm, "@Cod_Certi", DbType.Int32, oBE.Cod_Certi);
            oSqlDB.AddInParameter(oDbCm, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);
            oSqlDB.AddInParameter(oDbCm, "@Desc_Certi", DbType.String, oBE.Desc_Certi);
            oSqlDB.AddInParameter(oDbCm, "@Tipo_Prueba", DbType.Int32, oBE.Tipo_Prueba);
            oSqlDB.AddInParameter(oDbCm, "@Resultado", DbType.String, oBE.Resultado);
            oSqlDB.AddInParameter(oDbCm, "@Fec_Certi", DbType.DateTime, oBE.Fec_Certi);
            oSqlDB.AddInParameter(oDbCm, "@Obs_Ries", DbType.String, oBE.Obs_Ries);
            oSqlDB.AddInParameter(oDbCm, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            oSqlDB.AddInParameter(oDbCm, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            oSqlDB.ExecuteNonQuery(oDbCm);
        }

        //26/10/2010
        public static void Auditoria(int intCod_Certi, int intUsuario_modificacion)
        {
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            // Only the certificate key and the modifying user are sent. Any other audit data has
            // to be worked out inside sp_Auditoria_CertificadoPrueba.
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_Auditoria_CertificadoPrueba");
            //26/10/2010
            oSqlDB.AddInParameter(oDbCm, "@Cod_Certi", DbType.Int32, intCod_Certi);
            oSqlDB.AddInParameter(oDbCm, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);
            oSqlDB.ExecuteNonQuery(oDbCm);
        }

        //19/10/2010
        public static DataTable ObtenerTodos(int intCodRDC)
        {
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_ObtenerTodosCertificadoPrueba");
            // The RDC code is bound under the name @criterio, so the procedure's parameter name
            // differs from the argument name here.
            oSqlDB.AddInParameter(oDbCm, "@criterio", DbType.Int32, intCodRDC);

            // Only the first result set is kept. If the procedure returns no result set, indexing
            // Tables[0] throws IndexOutOfRangeException.
            return oSqlDB.ExecuteDataSet(oDbCm).Tables[0];
        }

        //19/10/2010
        public static DataTable ObtenerUno(int intCodCerti)
        {
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_ObtenerUnoCertificadoPrueba");
            oSqlDB.AddInParameter(oDbCm, "@Cod_Certi", DbType.Int32, intCodCerti);

            return oSqlDB.ExecuteDataSet(oDbCm).Tables[0];
        }

        /// <summary>
        /// Unlike the other reads, this returns the whole DataSet, so every result set the report
        /// produces reaches the caller. Both dates are passed through as given, with no check here
        /// that the start date comes before the end date.
        /// </summary>
        public static DataSet ReporteDiasAtencionQA(DateTime datFecha_ini, DateTime datFecha_fin)
        {
            SqlDatabase oSqlDB = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDbCm = oSqlDB.GetStoredProcCommand("sp_ReporteDiasAtencionQA");
            oSqlDB.AddInParameter(oDbCm, "@Fecha_ini", DbType.DateTime, datFecha_ini);
            oSqlDB.AddInParameter(oDbCm, "@Fecha_fin", DbType.DateTime, datFecha_fin);

            return oSqlDB.ExecuteDataSet(oDbCm);
        }
    }
}
