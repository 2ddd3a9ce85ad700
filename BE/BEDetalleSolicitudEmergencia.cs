/*
 * Two int properties with no logic; both read 0 until set.
 */
namespace BE
{
    public class BEDetalleSolicitudEmergencia
    {
        public int Cod_Sol_Emergencia { get; set; }
        public int Cod_Fue { get; set; }
    }
}
