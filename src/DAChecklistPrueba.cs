/*
 * Wraps five stored procedures for checklist records behind static methods. Each method builds a
 * fresh SqlDatabase from BE.Configuracion.GetConnection and a stored-procedure command, binds
 * Int32 inputs and executes once. Nothing is cached or shared between calls, so no call depends on
 * another having run first. Insert and Auditoria are separate round trips with no transaction
 * joining them. The read methods return the first table of the procedure's result.
 */
using System;  using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace DA
{
    public class DAChecklistPrueba
    {
        /// <summary>
        /// Returns the first column of the first row through Convert.ToInt32, so no row yields 0
        /// and a DBNull value throws. The six parameters are bound by name, so their order here
        /// does not matter, but each name must match the procedure's.
        /// </summary>
        public static int Insert(BE.BEChecklistPrueba oBE)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_insertChecklistPrueba");


            db.AddInParameter(dbCommand, "@Nro_Check", DbType.Int32, oBE.Nro_Check);

            db.AddInParameter(dbCommand, "@Cod_RDC", DbType.Int32, oBE.Cod_RDC);

            db.AddInParameter(dbCommand, "@Cod_Aqa", DbType.Int32, oBE.Cod_Aqa);

            db.AddInParameter(dbCommand, "@Nro_Iter", DbType.Int32, oBE.Nro_Iter);

            db.AddInParameter(dbCommand, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);

            db.AddInParameter(dbCommand, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            return Convert.ToInt32(db.ExecuteScalar(dbCommand));

        }


        public static void Auditoria(int intNro_Check, int intUsuario_modificacion)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_Auditoria_ChecklistPrueba");

            db.AddInParameter(dbCommand, "@Nro_Check", DbType.Int32, intNro_Check);

            db.AddInParameter(dbCommand, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);

            db.ExecuteNonQuery(dbCommand);

        }
        /// <summary>
        /// intCriterio is passed unchanged and the procedure decides how it filters. Tables[0]
        /// throws if the procedure returns no result set.
        /// </summary>
        public static DataTable ObtenerTodos(int intCriterio)
        {
            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerTodosChecklistPrueba");

            db.AddInParameter(dbCommand, "@criterio", DbType.Int32, intCriterio);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerUnoChecklistPrueba(int intNroCheck)
        {
            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerUnoChecklistPrueba");

            db.AddInParameter(dbCommand, "@Nro_Check", DbType.Int32, intNroCheck);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }
        public static DataTable ObtenerUnoChecklistPruebaXCodRDC(int intCodRDC)
        {
            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerUnoChecklistPruebaXCodRDC");

            db.AddInParameter(dbCommand, "@CodRDC", DbType.Int32, intCodRDC);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }


    }
}
