/*
 * Twelve int and six DateTime properties, with no logic.
 */
using System;

namespace BE
{
    public class BEPlanPrueba
    {
        public int Cod_Plan { get; set; }
        public int Cod_RDC { get; set; }
        /// <summary>
        /// Avance_Real and Avance_Planif sit beside the _F1, _F2 and _F3 values but are not
        /// computed from them; each is set on its own.
        /// </summary>
        public int Avance_Real { get; set; }
        public int Avance_Planif { get; set; }
        public int Ava_Real_F1 { get; set; }
        public int Ava_Plan_F1 { get; set; }
        public int Ava_Real_F2 { get; set; }
        public int Ava_Plan_F2 { get; set; }
        public int Ava_Real_F3 { get; set; }
        public int Ava_Plan_F3 { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
        /// <summary>
        /// Each suffix has its own start and end date, and any pair of dates is accepted here
        /// whatever their order.
        /// </summary>
        public DateTime Fec_Ini_F1 { get; set; }
        public DateTime Fec_Fin_F1 { get; set; }
        public DateTime Fec_Ini_F2 { get; set; }
        public DateTime Fec_Fin_F2 { get; set; }
        public DateTime Fec_Ini_F3 { get; set; }
        public DateTime Fec_Fin_F3 { get; set; }
    }
}
