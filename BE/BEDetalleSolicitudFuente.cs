/*
 * Four int properties and one string, Obs_Fue, which stays null until set.
 */
namespace BE
{
    public class BEDetalleSolicitudFuente
    {
        public int Cod_SolFue { get; set; }
        public int Cod_Fue { get; set; }
        public int Mod_Fue { get; set; }
        public int Est_FueSol { get; set; }
        public string Obs_Fue { get; set; }
    }
}
