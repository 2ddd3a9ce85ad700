/*
 * A plain data holder with five int, three string and one DateTime property and no logic; an unset
 * Fec_Certi reads DateTime.MinValue, not null.
 */
using System;

namespace BE
{
    public class BECertificadoPrueba
    {
        public int Cod_Certi { get; set; }
        public int Cod_RDC { get; set; }
        public int Tipo_Prueba { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
        public string Desc_Certi { get; set; }
        public string Resultado { get; set; }
        public string Obs_Ries { get; set; }
        public DateTime Fec_Certi { get; set; }
    }
}
