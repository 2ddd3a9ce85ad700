/*
 * Five int, one string and two DateTime properties; any pair of Fec_Ini and Fec_Fin is accepted,
 * whatever their order.
 */
using System;

namespace BE
{
    public class BETiemposPersonalQA
    {
        public int Cod_Tarea { get; set; }
        public int Cod_AQA { get; set; }
        public int Tipo_Tarea { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
        public string Desc_Tarea { get; set; }
        public DateTime Fec_Ini { get; set; }
        public DateTime Fec_Fin { get; set; }
    }
}
