/*
 * Four int, two string and one DateTime property; an unset Fec_Comp reads DateTime.MinValue and
 * the strings read null.
 */
using System;

namespace BE
{
    public class BESolicitudEmergencia
    {
        public int Cod_Sol_Emergencia { get; set; }
        public int Est_Sol_Eme { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
        public string Desc_Mot { get; set; }
        public string Resultados { get; set; }
        public DateTime Fec_Comp { get; set; }
    }
}
