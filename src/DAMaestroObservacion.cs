/*
 * Maps observation-master operations to three stored procedures: an insert that returns a scalar,
 * an audit call keyed by observation number and modifying user, and a read by observation number.
 * Each method builds its own SqlDatabase and command from BE.Configuracion.GetConnection, so calls
 * share no connection or transaction. Callers must invoke Insert and Auditoria separately.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DA
{
    public class DAMaestroObservacion
    {
        /// <summary>
        /// Returns the value the procedure selects, converted to int; no row gives 0, a DBNull throws.
        /// </summary>
        public static int Insert(BE.BEMaestroObservacion oBE)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_InsertarMaestroObservacion");


            db.AddInParameter(dbCommand, "@Nro_Obs", DbType.Int32, oBE.Nro_Obs);

            db.AddInParameter(dbCommand, "@Desc_Obs", DbType.String, oBE.Desc_Obs);

            db.AddInParameter(dbCommand, "@Modulo", DbType.Int32, oBE.Modulo);

            db.AddInParameter(dbCommand, "@Tipo", DbType.Int32, oBE.Tipo);

            db.AddInParameter(dbCommand, "@usuario_creacion", DbType.Int32, oBE.usuario_creacion);

            db.AddInParameter(dbCommand, "@usuario_modificacion", DbType.Int32, oBE.usuario_modificacion);

            return Convert.ToInt32(db.ExecuteScalar(dbCommand));

        }


        /// <summary>
        /// Passes only the key and the modifying user, and the procedure decides what is recorded.
        /// The affected-row count from ExecuteNonQuery is discarded.
        /// </summary>
        public static void Auditoria(int intNro_Obs, int intUsuario_modificacion)
        {

            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection); DbCommand dbCommand = db.GetStoredProcCommand("sp_Auditoria_MaestroObservacion");


            db.AddInParameter(dbCommand, "@Nro_Obs", DbType.Int32, intNro_Obs);

            db.AddInParameter(dbCommand, "@usuario_modificacion", DbType.Int32, intUsuario_modificacion);

            db.ExecuteNonQuery(dbCommand);

        }


        public static DataTable ObtenerTodos(int intNro_Obs)
        {
            SqlDatabase db = new SqlDatabase(BE.Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("sp_ObtenerMaestroObservacion");

            db.AddInParameter(dbCommand, "@Nro_Obs", DbType.Int32, intNro_Obs);

            return db.ExecuteDataSet(dbCommand).Tables[0];
        }



    }
}
