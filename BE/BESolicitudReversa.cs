/*
 * Five int and four string properties with no logic; the four strings stay null, not empty, until
 * assigned.
 */
namespace BE
{
    public class BESolicitudReversa
    {
        public int Cod_Sol_Reversa { get; set; }
        public int Cod_RDC { get; set; }
        public int Est_Sol_Rev { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
        public string Motivo_Cambio { get; set; }
        public string Comentario_JP { get; set; }
        public string Obs_Control_Cambio { get; set; }
        public string Resultados_PP { get; set; }
    }
}
