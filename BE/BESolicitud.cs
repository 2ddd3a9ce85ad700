/*
 * Six int, three string and seven DateTime properties with no logic.
 */
using System;

namespace BE
{
    public class BESolicitud
    {
        public int Cod_Sol { get; set; }
        /// <summary>
        /// Datos.NuevaSolicitud lists the saved rows by this value and then picks the new one by
        /// its unique Desc_Cam.
        /// </summary>
        public int Est_Sol { get; set; }
        public int Cod_CCNN { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
        /// <summary>
        /// Dias_Desa is stored on its own and is not computed from Ini_Desa and Fin_Desa.
        /// </summary>
        public int Dias_Desa { get; set; }
        public string Desc_Cam { get; set; }
        public string Mot_Cam { get; set; }
        public string Esp_Tec_Desa { get; set; }
        public DateTime Fec_Cam { get; set; }
        public DateTime Fec_Sol { get; set; }
        public DateTime Ini_Desa { get; set; }
        public DateTime Fin_Desa { get; set; }
        public DateTime Ini_Doc { get; set; }
        public DateTime Fin_Doc { get; set; }
        public DateTime Fec_Env_QA { get; set; }
    }
}
