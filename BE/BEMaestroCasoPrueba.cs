/*
 * Four int and two string properties with no logic; the strings stay null and the ints 0 until
 * set.
 */
namespace BE
{
    public class BEMaestroCasoPrueba
    {
        public int Nro_Caso { get; set; }
        public int Criticidad { get; set; }
        public int usuario_creacion { get; set; }
        public int usuario_modificacion { get; set; }
        public string Desc_Caso { get; set; }
        public string Resul_Espe { get; set; }
    }
}
