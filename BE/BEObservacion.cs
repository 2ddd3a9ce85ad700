/*
 * Nine int properties and no logic; the tests pass one to DAObservacion.Insert, which returns
 * Cod_InfObs and, once that is set, updates the same row.
 */
namespace BE
{
    public class BEObservacion
    {
        public int Cod_InfObs { get; set; }
        public int Cod_RDC { get; set; }
        public int Nro_Obs { get; set; }
        public int Nro_ContCamb { get; set; }
        public int Nro_Pend { get; set; }
        public int Nro_Soluc { get; set; }
        public int Nro_NoAplica { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
    }
}
