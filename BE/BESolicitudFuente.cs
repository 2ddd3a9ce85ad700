/*
 * Six int properties and one string, Rut_SolFue, with no logic; every int reads 0 until it is set.
 */
namespace BE
{
    public class BESolicitudFuente
    {
        public int Cod_SolFue { get; set; }
        public int Cod_Sol { get; set; }
        public int Cod_Tipo { get; set; }
        public int Est_SolFue { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
        public string Rut_SolFue { get; set; }
    }
}
