using System;
using System.Data;
using System.Linq;
using BE;

namespace DA.Tests
{
    /// <summary>
    /// Rows of a test's own, made through the DA classes under names that no other test uses.
    /// </summary>
    public class Datos
    {
        public static string Unico(string prefijo)
        {
            return prefijo + "-" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        public static Guid NuevoPerfil(string strNombre)
        {
            Guid uidPerfilId = Guid.NewGuid();
            PerfilDA.InsertarPerfil(new Perfil { PerfilId = uidPerfilId, Nombres = strNombre, Descripcion = "prueba" });
            return uidPerfilId;
        }

        /// <summary>
        /// A user whose name and login are both strNombres, with password "clave".
        /// </summary>
        public static int NuevoUsuario(string strNombres, Guid uidPerfilId)
        {
            UsuarioDA.InsertarUsuario(new Usuario
            {
                Nombres = strNombres, Login = strNombres, Email = strNombres + "@qa.pe",
                Password = "clave", PerfilId = uidPerfilId, Estado = true
            });
            return (int)UsuarioDA.ObtenerUsuarios(strNombres).Rows[0]["UsuarioId"];
        }

        public static int NuevaSolicitud(int intEstado)
        {
            string strDesc = Unico("solicitud");
            DASolicitud.Insert(new BESolicitud { Desc_Cam = strDesc, Est_Sol = intEstado, Fec_Sol = DateTime.Today, Fec_Cam = DateTime.Today });
            return DASolicitud.ObtenerTodos(0, intEstado).Rows.Cast<DataRow>()
                .Where(r => (string)r["Desc_Cam"] == strDesc).Select(r => (int)r["Cod_Sol"]).Single();
        }

        public static int NuevaFuente()
        {
            string strNombre = Unico("fuente") + ".cs";
            DAFuente.Insert(new BEFuente { Nom_Fue = strNombre, Tipo_Fue = "Clase", Ext_Fue = "cs", Nro_Version = 1, Fec_Ejec = DateTime.Today, Fec_Pase = DateTime.Today });
            return (int)DAFuente.ObtenerTodos(strNombre).Rows[0]["Cod_Fue"];
        }

        /// <summary>
        /// The rows that DARDC.IngresoRDC takes: one changed version of each source.
        /// </summary>
        public static DataTable DetalleRDC(params int[] fuentes)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Cod_Fue", typeof(int));
            dt.Columns.Add("Version", typeof(int));
            dt.Columns.Add("Ruta_Origen", typeof(string));
            dt.Columns.Add("Fec_Fue", typeof(DateTime));
            dt.Columns.Add("Desc_Cam_Fue", typeof(string));
            foreach (int intCod_Fue in fuentes)
                dt.Rows.Add(intCod_Fue, 2, @"\\fuentes\" + intCod_Fue, DateTime.Today, "cambio");
            return dt;
        }

        /// <summary>
        /// Saves oBE (new when Cod_Rdc is 0) with one detail row per source through
        /// DARDC.IngresoRDC, and returns its key. Asunto_Rdc is given a name of its own.
        /// </summary>
        public static int NuevoRDC(BERDC oBE, params int[] fuentes)
        {
            oBE.Asunto_Rdc = Unico("rdc");
            if (oBE.fecha_creacion == DateTime.MinValue) oBE.fecha_creacion = DateTime.Now;
            DARDC.IngresoRDC(oBE, DetalleRDC(fuentes));
            return DARDC.ObtenerTodosLogueados(oBE.Cod_Usu, 0).Rows.Cast<DataRow>()
                .Where(r => (string)r["Asunto_Rdc"] == oBE.Asunto_Rdc).Select(r => (int)r["Cod_Rdc"]).Single();
        }
    }
}
