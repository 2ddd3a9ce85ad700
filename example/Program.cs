/*
 * Runs a short end-to-end pass against the database. It inserts a profile, then a user linked to
 * that profile with password "clave", and then calls UsuarioDA.ValidarUsuario twice, once with
 * that password and once with another. For each call it prints whether the login returned a row.
 */
using System;
using System.Data;
using BE;
using DA;

namespace Ejemplo
{
    /// <summary>
    /// Creates a profile and a user, then logs in with the right password and with a wrong one.
    /// The suffix keeps the names apart when it runs again on the same database.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // The format gives 14 digits, from year down to second, so two runs within the same
            // second produce the same names.
            string strSufijo = DateTime.Now.ToString("yyyyMMddHHmmss");
            Guid uidPerfilId = CrearPerfil("Analista QA " + strSufijo);
            string strLogin = CrearUsuario("ana" + strSufijo, uidPerfilId);

            // The two calls differ only in the password, so the second one exercises the rejected
            // path.
            IniciarSesion(strLogin, "clave");
            IniciarSesion(strLogin, "equivocada");
        }

        static Guid CrearPerfil(string strNombre)
        {
            // The key is created here and passed in, so it can be handed on to CrearUsuario
            // without reading the profile back.
            Guid uidPerfilId = Guid.NewGuid();
            PerfilDA.InsertarPerfil(new Perfil { PerfilId = uidPerfilId, Nombres = strNombre, Descripcion = "Pruebas de calidad" });
            Console.WriteLine("Perfil creado: " + strNombre);
            return uidPerfilId;
        }

        static string CrearUsuario(string strLogin, Guid uidPerfilId)
        {
            UsuarioDA.InsertarUsuario(new Usuario
            {
                Nombres = "Ana Torres", Login = strLogin, Email = strLogin + "@qa.pe",
                Password = "clave", PerfilId = uidPerfilId, Estado = true
            });
            Console.WriteLine("Usuario creado: " + strLogin);
            return strLogin;
        }

        static void IniciarSesion(string strLogin, string strPassword)
        {
            // A wrong password shows up as zero rows in the first table, not as an exception.
            DataTable dt = UsuarioDA.ValidarUsuario(strLogin, strPassword).Tables[0];
            Console.Write("Login " + strLogin + " con clave '" + strPassword + "': ");
            if (dt.Rows.Count == 0)
            {
                Console.WriteLine("rechazado");
                return;
            }
            // Only the first row is read; if Nombres, UsuarioId or Perfil is missing from the
            // result, the DataRow indexer throws.
            DataRow fila = dt.Rows[0];
            Console.WriteLine("bienvenido " + fila["Nombres"] + " (usuario " + fila["UsuarioId"] + ", perfil " + fila["Perfil"] + ")");
        }
    }
}
