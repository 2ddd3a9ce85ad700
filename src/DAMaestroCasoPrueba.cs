/*
 * Reads and writes MaestroCasoPrueba records through three stored procedures. Each method builds
 * its own SqlDatabase from Configuracion.GetConnection. Insert returns the first column of the
 * procedure's first row as an int, and Auditoria and ObtenerTodos are both keyed by Nro_Caso.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using BE;

namespace DA
{
    public class DAMaestroCasoPrueba
    {
        public static int Insert(BEMaestroCasoPrueba oBE)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_InsertarMaestroCasoPrueba");

            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_Caso", DbType.Int32, oBE.Nro_Caso);
            oSQLDatabase.AddInParameter(oDBCommand, "@Desc_Caso", DbType.String, oBE.Desc_Caso);
            oSQLDatabase.AddInParameter(oDBCommand, "@Resul_Espe", DbType.String, oBE.Resul_Espe);
            oSQLDatabase.AddInParameter(oDBCommand, "@Criticidad", DbType.Int32, oBE.Criticidad);
            oSQLDatabase.AddInParameter(oDBCommand, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);
            oSQLDatabase.AddInParameter(oDBCommand, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            // ExecuteScalar returns the first column of the first row. Convert.ToInt32 turns a
            // null result, meaning no rows, into 0, but throws InvalidCastException on DBNull. So
            // a procedure that selects nothing yields 0, while one that selects NULL makes Insert
            // fail.
            return Convert.ToInt32(oSQLDatabase.ExecuteScalar(oDBCommand));

        }

        public static void Auditoria(int intNro_Caso, int intUsuario_modificacion)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_Auditoria_MaestroCasoPrueba");

            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_Caso", DbType.Int32, intNro_Caso);
            oSQLDatabase.AddInParameter(oDBCommand, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);

            oSQLDatabase.ExecuteNonQuery(oDBCommand);
        }

        /// <summary>
        /// Filters by the single Nro_Caso passed in, yet the caller still gets a DataTable rather
        /// than one row. Only the first result table is returned.
        /// </summary>
        public static DataTable ObtenerTodos(int intNro_Caso)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("sp_ObtenerMaestroCasoPrueba");

            oSQLDatabase.AddInParameter(oDBCommand, "@Nro_Caso", DbType.Int32, intNro_Caso);

            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }
    }
}
