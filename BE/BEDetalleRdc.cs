/*
 * Three int, two string and one DateTime property; Datos.DetalleRDC builds table rows with the
 * same columns minus Cod_Rdc.
 */
using System;

namespace BE
{
    public class BEDetalleRdc
    {
        public int Cod_Rdc { get; set; }
        public int Cod_Fue { get; set; }
        public int Version { get; set; }
        public string Ruta_Origen { get; set; }
        public string Desc_Cam_Fue { get; set; }
        public DateTime Fec_Fue { get; set; }
    }
}
