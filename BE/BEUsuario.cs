/*
 * Holds a single int, Cod_Usu, and nothing else.
 */
namespace BE
{
    public class BEUsuario
    {
        public int Cod_Usu { get; set; }
    }
}
