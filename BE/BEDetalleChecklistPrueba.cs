/*
 * A plain holder of four int, five string and one DateTime property, with no validation or logic.
 */
using System;

namespace BE
{
    public class BEDetalleChecklistPrueba
    {
        public int Nro_Check { get; set; }
        public int Nro_Caso { get; set; }
        public int Criticidad { get; set; }
        public int Estado { get; set; }
        public string Desc_Caso { get; set; }
        public string Datos_Prueba { get; set; }
        public string Resul_Espe { get; set; }
        public string Obs { get; set; }
        public string Ruta_Doc_Pruebas { get; set; }
        /// <summary>
        /// Fecha_Prueba is not nullable, so an unset value reads DateTime.MinValue.
        /// </summary>
        public DateTime Fecha_Prueba { get; set; }
    }
}
