/*
 * Seven int and ten DateTime properties with no logic, the dates mostly in Fec_Ini_/Fec_Fin_
 * pairs.
 */
using System;

namespace BE
{
    public class BEReprogramacionRDC
    {
        public int Cod_Rep { get; set; }
        public int Cod_RDC { get; set; }
        public int Cod_AQA { get; set; }
        /// <summary>
        /// Total_Dias is a stored number, not derived from any of the dates below, so it matches
        /// them only if whoever sets it keeps it so.
        /// </summary>
        public int Total_Dias { get; set; }
        public int Id_Mot { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
        public DateTime Fec_MaxRDC { get; set; }
        public DateTime Fec_Ini_Amb { get; set; }
        public DateTime Fec_Fin_Amb { get; set; }
        public DateTime Fec_Ini_Pqa { get; set; }
        public DateTime Fec_Fin_Pqa { get; set; }
        public DateTime Fec_Ini_Pusu { get; set; }
        public DateTime Fec_Fin_Pusu { get; set; }
        /// <summary>
        /// This pair ends in lower-case _pp, unlike _Pqa and _Pusu; the exact spelling is needed to
        /// reach them.
        /// </summary>
        public DateTime Fec_Ini_pp { get; set; }
        public DateTime Fec_Fin_pp { get; set; }
        public DateTime Fec_Nvo_Comp { get; set; }
    }
}
