/*
 * Five int properties and one string; MaestroObservacion tests reuse one instance, with Nro_Obs
 * set, to update.
 */
namespace BE
{
    public class BEMaestroObservacion
    {
        public int Nro_Obs { get; set; }
        public int Modulo { get; set; }
        public int Tipo { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
        public string Desc_Obs { get; set; }
    }
}
