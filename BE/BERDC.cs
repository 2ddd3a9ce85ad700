/*
 * Fifteen int, fifteen string and three DateTime properties with no logic; the tests build one
 * with only a few fields set and save it through DARDC.IngresoRDC.
 */
using System;

namespace BE
{
    public class BERDC
    {
        public int Cod_Rdc { get; set; }
        public int Cod_Sol { get; set; }
        public int Tip_Cam { get; set; }
        public int Cod_Cla { get; set; }
        public int Cod_Sati { get; set; }
        public int Est_Rdc { get; set; }
        public int Cod_CCNN { get; set; }
        public int Cod_JP { get; set; }
        public int Cod_JQA { get; set; }
        public int Cod_Desa { get; set; }
        public int Cod_AQA { get; set; }
        /// <summary>
        /// Datos.NuevoRDC passes this value to DARDC.ObtenerTodosLogueados when it looks the saved
        /// row up again by Asunto_Rdc.
        /// </summary>
        public int Cod_Usu { get; set; }
        public int NroIter { get; set; }
        /// <summary>
        /// Unlike the other BE classes, these two names start with a capital U, and C# treats them
        /// as distinct from usuario_creacion.
        /// </summary>
        public int Usuario_creacion { get; set; }
        public int Usuario_modificacion { get; set; }
        public string Asunto_Rdc { get; set; }
        public string Desc_Cam { get; set; }
        public string Imp_Cam { get; set; }
        public string Mot_Cam { get; set; }
        public string Cond_Prev { get; set; }
        public string Cam_Cont_Oper { get; set; }
        public string Cam_Dba { get; set; }
        public string Cam_Sop_Tec { get; set; }
        public string Cam_Ing_Sist { get; set; }
        public string Act_Pos_Cam { get; set; }
        public string Plan_Vue_Atras { get; set; }
        public string Man_Tec { get; set; }
        public string Man_Usu { get; set; }
        public string Pru_Unit { get; set; }
        public string Doc_Otro { get; set; }
        public DateTime Fec_Pase { get; set; }
        /// <summary>
        /// Datos.NuevoRDC sets this to DateTime.Now while it still holds DateTime.MinValue, the
        /// default of a DateTime that was never set.
        /// </summary>
        public DateTime fecha_creacion { get; set; }
        public DateTime fecha_modificacion { get; set; }
    }
}
