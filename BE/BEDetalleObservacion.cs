/*
 * A plain holder of six int, two string and two DateTime properties; ObservacionTests fills one
 * per detail row through DADetalleObservacion.Insert, with several rows per Cod_InfObs.
 */
using System;

namespace BE
{
    public class BEDetalleObservacion
    {
        public int Cod_InfObs { get; set; }
        public int Nro_Caso { get; set; }
        public int Modulo { get; set; }
        public int Usuario_Obs { get; set; }
        public int Tipo { get; set; }
        public int Estado { get; set; }
        public string Desc_Obs { get; set; }
        public string Accion_Tomar { get; set; }
        public DateTime Fec_Obs { get; set; }
        public DateTime Fec_Sol { get; set; }
    }
}
