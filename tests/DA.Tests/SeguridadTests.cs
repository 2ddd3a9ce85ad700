/*
 * Integration tests for user and profile security data access: saving, searching, login checks,
 * password changes and assigning menus to profiles. Each test creates its own profile and user
 * through Datos so that searches can be narrowed to those records. The tests expect
 * Datos.NuevoUsuario to give each user the password "clave" and an e-mail formed from the login.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using Xunit;

namespace DA.Tests
{
    public class SeguridadTests
    {
        /// <summary>
        /// Calls ToString on every value, so int, Guid and string keys all compare as text, and a
        /// DBNull value becomes an empty string.
        /// </summary>
        static string[] Columna(DataTable dt, string strColumna)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r[strColumna].ToString()).ToArray();
        }

        [Fact]
        public void Usuario_GuardarEditarLeerYEliminar()
        {
            string strPerfil = Datos.Unico("perfil");
            Guid uidPerfilId = Datos.NuevoPerfil(strPerfil);
            string strNombre = Datos.Unico("usuario");
            int intUsuarioId = Datos.NuevoUsuario(strNombre, uidPerfilId);

            // The search term is the name without its first three characters, upper-cased.
            // Expecting exactly one row means the search matches part of the name whatever the
            // case.
            DataRow fila = UsuarioDA.ObtenerUsuarios(strNombre.Substring(3).ToUpper()).Rows.Cast<DataRow>().Single();
            Assert.Equal(intUsuarioId, fila["UsuarioId"]);
            Assert.Equal(strPerfil, fila["Perfil"]);

            // InsertarUsuario with an existing UsuarioId is expected to edit that user, here
            // changing only the e-mail.
            UsuarioDA.InsertarUsuario(new Usuario
            {
                UsuarioId = intUsuarioId, Nombres = strNombre, Login = strNombre, Email = "nuevo@qa.pe",
                Password = "clave", PerfilId = uidPerfilId, Estado = true
            });
            Assert.Equal("nuevo@qa.pe", UsuarioDA.ObtenerDetalleUsuario(intUsuarioId).Rows[0]["Email"]);
            Assert.Equal(new[] { intUsuarioId.ToString() }, Columna(UsuarioDA.ObtenerUsuariosXPerfilId(uidPerfilId), "UsuarioId"));
            // This overload filters by the Cod_Usu of the entity passed in.
            Assert.Equal(new[] { strNombre }, Columna(UsuarioDA.ObtenerUsuarios(new BEUsuario { Cod_Usu = intUsuarioId }), "Nombres"));

            UsuarioDA.EliminarUsuario(intUsuarioId);
            Assert.Empty(UsuarioDA.ObtenerDetalleUsuario(intUsuarioId).Rows);
        }

        [Fact]
        public void ValidarUsuario_SoloClaveCorrectaDeUsuarioActivo()
        {
            string strPerfil = Datos.Unico("perfil");
            string strLogin = Datos.Unico("usuario");
            int intUsuarioId = Datos.NuevoUsuario(strLogin, Datos.NuevoPerfil(strPerfil));

            DataRow fila = UsuarioDA.ValidarUsuario(strLogin, "clave").Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(intUsuarioId, fila["UsuarioId"]);
            Assert.Equal(strPerfil, fila["Perfil"]);
            // A wrong password gives no rows. Re-saving the same user with Estado false then makes
            // even the right password fail.
            Assert.Empty(UsuarioDA.ValidarUsuario(strLogin, "otra").Tables[0].Rows);

            UsuarioDA.InsertarUsuario(new Usuario { UsuarioId = intUsuarioId, Nombres = strLogin, Login = strLogin, Password = "clave", Estado = false });
            Assert.Empty(UsuarioDA.ValidarUsuario(strLogin, "clave").Tables[0].Rows);
        }

        [Fact]
        public void ActualizarPassword_SoloConLaClaveAntigua()
        {
            string strLogin = Datos.Unico("usuario");
            Datos.NuevoUsuario(strLogin, Datos.NuevoPerfil(Datos.Unico("perfil")));

            // With the wrong old password nothing changes and "clave" still validates. With the
            // right one the new password replaces it.
            UsuarioDA.ActualizarPassword(strLogin, "nueva", "equivocada");
            Assert.Single(UsuarioDA.ValidarUsuario(strLogin, "clave").Tables[0].Rows);

            UsuarioDA.ActualizarPassword(strLogin, "nueva", "clave");
            Assert.Single(UsuarioDA.ValidarUsuario(strLogin, "nueva").Tables[0].Rows);
            Assert.Empty(UsuarioDA.ValidarUsuario(strLogin, "clave").Tables[0].Rows);
        }

        [Fact]
        public void RecuperarPassword_DaCorreoYClave()
        {
            string strLogin = Datos.Unico("usuario");
            Datos.NuevoUsuario(strLogin, Datos.NuevoPerfil(Datos.Unico("perfil")));

            // Recovery is expected to return the user's e-mail together with the password stored
            // by Datos.
            DataRow fila = UsuarioDA.RecuperarPassword(strLogin).Rows.Cast<DataRow>().Single();
            Assert.Equal(strLogin + "@qa.pe", fila["Email"]);
            Assert.Equal("clave", fila["Password"]);
        }

        [Fact]
        public void UsuariosRDC_LasPersonasDelRDCDelInforme()
        {
            Guid uidPerfilId = Datos.NuevoPerfil(Datos.Unico("perfil"));
            string strJefe = Datos.Unico("jefe"), strDesa = Datos.Unico("desa");
            int intJefe = Datos.NuevoUsuario(strJefe, uidPerfilId);
            int intDesa = Datos.NuevoUsuario(strDesa, uidPerfilId);
            // This user shares the profile but is not on the RDC, so the result must be limited to
            // the RDC's own people.
            Datos.NuevoUsuario(Datos.Unico("ajeno"), uidPerfilId);
            int intRDC = Datos.NuevoRDC(new BERDC { Cod_Sol = Datos.NuevaSolicitud(1), Cod_JP = intJefe, Cod_Desa = intDesa, Cod_Usu = intJefe }, Datos.NuevaFuente());
            // ObtenerUsuariosRDC takes the observation key, not the RDC key, and reaches the RDC
            // through that observation.
            int intInfObs = DAObservacion.Insert(new BEObservacion { Cod_RDC = intRDC });

            DataTable dt = UsuarioDA.ObtenerUsuariosRDC(intInfObs);

            // Both sides are sorted because result order is not checked. Exactly two e-mails are
            // expected even though the boss fills both Cod_JP and Cod_Usu.
            Assert.Equal(new[] { strDesa + "@qa.pe", strJefe + "@qa.pe" }.OrderBy(x => x), Columna(dt, "Email").OrderBy(x => x));
        }

        [Fact]
        public void UsuariosQA_SoloLosDePerfilQA()
        {
            int intQA = Datos.NuevoUsuario(Datos.Unico("analista"), Datos.NuevoPerfil(Datos.Unico("Analista QA")));
            int intOtro = Datos.NuevoUsuario(Datos.Unico("desa"), Datos.NuevoPerfil(Datos.Unico("Desarrollador")));

            // With 0 the call lists every QA user. The user whose profile is built from "Analista
            // QA" must be in the list, and the one from "Desarrollador" must not.
            var todos = Columna(UsuarioDA.ObtenerUsuariosQA(0), "UsuarioId");
            Assert.Contains(intQA.ToString(), todos);
            Assert.DoesNotContain(intOtro.ToString(), todos);
            // With a user key it returns that user only when the user is QA, and nothing
            // otherwise.
            Assert.Equal(new[] { intQA.ToString() }, Columna(UsuarioDA.ObtenerUsuariosQA(intQA), "UsuarioId"));
            Assert.Empty(UsuarioDA.ObtenerUsuariosQA(intOtro).Rows);
        }

        [Fact]
        public void Perfil_GuardarEditarYEliminarSoloSinUsuarios()
        {
            string strNombre = Datos.Unico("perfil");
            Guid uidPerfilId = Datos.NuevoPerfil(strNombre);
            // Saving with the existing PerfilId edits the profile, here replacing its description.
            PerfilDA.InsertarPerfil(new Perfil { PerfilId = uidPerfilId, Nombres = strNombre, Descripcion = "editado" });

            DataRow fila = PerfilDA.ObtenerPerfiles(strNombre.Substring(3).ToUpper()).Rows.Cast<DataRow>().Single();
            Assert.Equal(uidPerfilId, fila["PerfilId"]);
            Assert.Equal("editado", fila["Descripcion"]);

            int intUsuarioId = Datos.NuevoUsuario(Datos.Unico("usuario"), uidPerfilId);
            // EliminarPerfil returns 0 and keeps the profile while a user still holds it. Once
            // that user is removed it returns 1 and the profile is gone.
            Assert.Equal(0, PerfilDA.EliminarPerfil(uidPerfilId));
            Assert.Single(PerfilDA.ObtenerPerfiles(strNombre).Rows);

            UsuarioDA.EliminarUsuario(intUsuarioId);
            Assert.Equal(1, PerfilDA.EliminarPerfil(uidPerfilId));
            Assert.Empty(PerfilDA.ObtenerPerfiles(strNombre).Rows);
        }

        [Fact]
        public void MenusDePerfil_AsignarYQuitar()
        {
            Guid uidPerfilId = Datos.NuevoPerfil(Datos.Unico("perfil"));
            DataRow menu = PerfilDA.ObtenerMenuDisponibleXPerfilId(uidPerfilId).Select("Nombre = 'RDC'").Single();

            // Assigning moves the menu from the available list to the profile's menus, and
            // removing it moves it back.
            PerfilDA.InsertarPerfilUsuario(uidPerfilId, (Guid)menu["MenuId"]);
            Assert.Equal(new[] { "RDC" }, Columna(PerfilDA.ObtenerMenuXPerfilId(uidPerfilId).Tables[0], "Nombre"));
            Assert.DoesNotContain("RDC", Columna(PerfilDA.ObtenerMenuDisponibleXPerfilId(uidPerfilId), "Nombre"));

            PerfilDA.EliminarPerfilUsuario(uidPerfilId, (Guid)menu["MenuId"]);
            Assert.Empty(PerfilDA.ObtenerMenuXPerfilId(uidPerfilId).Tables[0].Rows);
            Assert.Contains("RDC", Columna(PerfilDA.ObtenerMenuDisponibleXPerfilId(uidPerfilId), "Nombre"));
        }

        [Fact]
        public void MenuPrincipal_EnOrdenDeMenu()
        {
            Guid uidPerfilId = Datos.NuevoPerfil(Datos.Unico("perfil"));
            DataTable disponibles = PerfilDA.ObtenerMenuDisponibleXPerfilId(uidPerfilId);
            // Menus are assigned in the order Seguridad, Solicitudes, Reportes, but a different
            // order is expected back. So ObtenerMenuPrincipal sorts by the menus' own order, not
            // by assignment order.
            foreach (string strMenu in new[] { "Seguridad", "Solicitudes", "Reportes" })
                PerfilDA.InsertarPerfilUsuario(uidPerfilId, (Guid)disponibles.Select("Nombre = '" + strMenu + "'")[0]["MenuId"]);

            Assert.Equal(new[] { "Solicitudes", "Reportes", "Seguridad" }, Columna(PerfilDA.ObtenerMenuPrincipal(uidPerfilId), "Nombre"));
        }
    }
}
