/*
 * Provides the user-account data operations: insert, delete, several lookups, login validation,
 * password change and password recovery, each a single stored-procedure call. Every method opens
 * its own SqlDatabase from Configuracion.GetConnection, imported through the BE namespace, and
 * shares no state with the others. Lookups return the first result table, while ValidarUsuario
 * returns the full DataSet. Write methods return nothing, so whether a row was inserted, deleted
 * or updated is not reported back.
 */
using System;
using BE;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace DA
{
    public class UsuarioDA
    {

        /// <summary>
        /// Eight inputs are bound by name, with PerfilId as a Guid and Estado as a Boolean. The
        /// UsuarioId from the Usuario object is sent as an input together with LogUsuarioId.
        /// </summary>
        public static void InsertarUsuario(Usuario oUsuario)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("InsertarUsuario");
            db.AddInParameter(dbCommand, "@UsuarioId", DbType.Int32,
                oUsuario.UsuarioId);
            db.AddInParameter(dbCommand, "@Nombres", DbType.String,
                oUsuario.Nombres);
            db.AddInParameter(dbCommand, "@Login", DbType.String,
                oUsuario.Login);
            db.AddInParameter(dbCommand, "@Email", DbType.String,
                oUsuario.Email);
            db.AddInParameter(dbCommand, "@Password", DbType.String,
                oUsuario.Password);
            db.AddInParameter(dbCommand, "@PerfilId", DbType.Guid,
                oUsuario.PerfilId);
            db.AddInParameter(dbCommand, "@LogUsuarioId", DbType.Int32,
                oUsuario.LogUsuarioId);
            db.AddInParameter(dbCommand, "@Estado", DbType.Boolean,
                oUsuario.Estado);
            db.ExecuteNonQuery(dbCommand);

        }

        /// <summary>
        /// Only the id is sent, and whether the procedure removes the row or marks it is not set
        /// here.
        /// </summary>
        public static void EliminarUsuario(int intUsuarioId)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("EliminarUsuario");
            db.AddInParameter(dbCommand, "@UsuarioId", DbType.Int32,
                intUsuarioId);
            db.ExecuteNonQuery(dbCommand);

        }

        public static DataTable ObtenerUsuarios(string strNombres)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ObtenerUsuarios");
            db.AddInParameter(dbCommand, "@Nombre", DbType.String,
                strNombres);
            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerUsuariosXPerfilId(Guid uidPerfilId)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ObtenerUsuariosXPerfilId");
            db.AddInParameter(dbCommand, "@PerfilId", DbType.Guid,
                uidPerfilId);
            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Returns the whole DataSet so the caller can read every table the procedure produces.
        /// This method does not inspect the rows, so deciding whether the login succeeded is left
        /// to the caller.
        /// </summary>
        public static DataSet ValidarUsuario(string strLogin, string strPassword)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ValidarUsuario");
            db.AddInParameter(dbCommand, "@Login", DbType.String, strLogin);
            db.AddInParameter(dbCommand, "@Password", DbType.String, strPassword);
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Both passwords are sent to the procedure, and nothing is compared in C#. The
        /// affected-row count is discarded, so this method reports nothing about whether the
        /// password changed.
        /// </summary>
        public static void ActualizarPassword(string strLogin, string strPasswordNuevo,
            string strPasswordAntiguo)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ActualizarPassword");
            db.AddInParameter(dbCommand, "@Login", DbType.String, strLogin);
            db.AddInParameter(dbCommand, "@PasswordNuevo", DbType.String, strPasswordNuevo);
            db.AddInParameter(dbCommand, "@PasswordAntiguo", DbType.String, strPasswordAntiguo);
            db.ExecuteNonQuery(dbCommand);

        }

        /// <summary>
        /// Looks up by login only and returns the first result table as the procedure produces it.
        /// </summary>
        public static DataTable RecuperarPassword(string strLogin)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("RecuperarPassword");
            db.AddInParameter(dbCommand, "@Login", DbType.String, strLogin);
            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerDetalleUsuario(int intUsuarioId)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ObtenerDetalleUsuario");
            db.AddInParameter(dbCommand, "@UsuarioId", DbType.Int32, intUsuarioId);
            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerUsuariosRDC(int intCod_InfObs)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ObtenerUsuariosRDC");
            db.AddInParameter(dbCommand, "@Cod_InfObs", DbType.Int32, intCod_InfObs);
            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerUsuariosQA(int intUsuarioId)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ObtenerUsuariosQA");
            db.AddInParameter(dbCommand, "@UsuarioId", DbType.Int32, intUsuarioId);
            return db.ExecuteDataSet(dbCommand).Tables[0];
        }

        public static DataTable ObtenerUsuarios(BEUsuario oBE)
        {
            SqlDatabase db = new SqlDatabase(Configuracion.GetConnection);
            DbCommand dbCommand = db.GetStoredProcCommand("ConsultarUsuarios");
            db.AddInParameter(dbCommand, "@UsuarioId", DbType.String, oBE.Cod_Usu);
            return db.ExecuteDataSet(dbCommand).Tables[0];
        }
    }
}
