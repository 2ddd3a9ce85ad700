/*
 * Pairs an int Cod_Fue with a DateTime Fecha and holds nothing else.
 */
using System;

namespace BE
{
    public class BEHistorialFuente
    {
        public int Cod_Fue { get; set; }
        public DateTime Fecha { get; set; }
    }
}
