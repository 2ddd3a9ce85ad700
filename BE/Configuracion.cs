using System.Configuration;

namespace BE
{
    public class Configuracion
    {
        /// <summary>
        /// The connection string named Conexion in the application's config file.
        /// </summary>
        public static string GetConnection
        {
            get { return ConfigurationManager.ConnectionStrings["Conexion"].ConnectionString; }
        }
    }
}
