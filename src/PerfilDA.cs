/*
 * Manages Perfil records and their links to menu entries through stored procedures keyed by Guid
 * identifiers. InsertarPerfil writes a profile whose PerfilId the caller supplies.
 * InsertarPerfilUsuario and EliminarPerfilUsuario add and remove one PerfilId and MenuId pair.
 * Four read methods query by name or by PerfilId. Every method opens its own SqlDatabase from
 * Configuracion.GetConnection, so no state is shared between calls.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using BE;

namespace DA
{
    public class PerfilDA
    {
        public static void InsertarPerfil(Perfil oPerfil)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("InsertarPerfil");

            // The Guid key comes from oPerfil, so the caller chooses it. On the next line, @Nombre
            // takes its value from the Nombres property.
            oSQLDatabase.AddInParameter(oDBCommand, "@PerfilId", DbType.Guid, oPerfil.PerfilId);
            oSQLDatabase.AddInParameter(oDBCommand, "@Nombre", DbType.String, oPerfil.Nombres);
            oSQLDatabase.AddInParameter(oDBCommand, "@Descripcion", DbType.String, oPerfil.Descripcion);
            oSQLDatabase.AddInParameter(oDBCommand, "@LogUsuarioId", DbType.Int32, oPerfil.LogUsuarioId);

            oSQLDatabase.ExecuteNonQuery(oDBCommand);
        }

        public static int EliminarPerfil(Guid uidPerfilId)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("EliminarPerfil");

            oSQLDatabase.AddInParameter(oDBCommand, "@PerfilId", DbType.Guid,uidPerfilId);

            // The int is the first column of the first row. A procedure that returns no row gives
            // 0, while a NULL value throws InvalidCastException.
            return Convert.ToInt32(oSQLDatabase.ExecuteScalar(oDBCommand));
        }

        public static DataTable ObtenerPerfiles(string strNombre)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("ObtenerPerfiles");
            oSQLDatabase.AddInParameter(oDBCommand, "@Nombre", DbType.String, strNombre);
            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }

        /// <summary>
        /// Returns every result set rather than just the first table, so callers must index the
        /// tables themselves.
        /// </summary>
        public static DataSet ObtenerMenuXPerfilId(Guid uidPerfilId)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("ObtenerMenuXPerfilId");

            oSQLDatabase.AddInParameter(oDBCommand, "@PerfilId", DbType.Guid, uidPerfilId);

            return oSQLDatabase.ExecuteDataSet(oDBCommand);
        }

        public static DataTable ObtenerMenuDisponibleXPerfilId(Guid uidPerfilId)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("ObtenerMenuDisponibleXPerfilId");

            oSQLDatabase.AddInParameter(oDBCommand, "@PerfilId", DbType.Guid, uidPerfilId);

            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }

        /// <summary>
        /// Each call sends one PerfilId and MenuId pair. Linking several menus therefore takes one
        /// call per menu, each on its own connection, with no shared transaction.
        /// </summary>
        public static void InsertarPerfilUsuario(Guid uidPerfilId, Guid uidMenuId)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("InsertarPerfilUsuario");

            oSQLDatabase.AddInParameter(oDBCommand, "@PerfilId", DbType.Guid, uidPerfilId);
            oSQLDatabase.AddInParameter(oDBCommand, "@MenuId", DbType.Guid, uidMenuId);

            oSQLDatabase.ExecuteNonQuery(oDBCommand);
        }

        /// <summary>
        /// Mirrors InsertarPerfilUsuario: the same two Guids identify the pair to remove.
        /// </summary>
        public static void EliminarPerfilUsuario(Guid uidPerfilId, Guid uidMenuId)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("EliminarPerfilUsuario");

            oSQLDatabase.AddInParameter(oDBCommand, "@PerfilId", DbType.Guid, uidPerfilId);
            oSQLDatabase.AddInParameter(oDBCommand, "@MenuId", DbType.Guid, uidMenuId);

            oSQLDatabase.ExecuteNonQuery(oDBCommand);
        }

        /// <summary>
        /// Returns only the first result table for the given PerfilId.
        /// </summary>
        public static DataTable ObtenerMenuPrincipal(Guid uidPerfilId)
        {
            SqlDatabase oSQLDatabase = new SqlDatabase(Configuracion.GetConnection);
            DbCommand oDBCommand = oSQLDatabase.GetStoredProcCommand("ObtenerMenuPrincipal");
            oSQLDatabase.AddInParameter(oDBCommand, "@PerfilId", DbType.Guid, uidPerfilId);
            return oSQLDatabase.ExecuteDataSet(oDBCommand).Tables[0];
        }

    }
}
