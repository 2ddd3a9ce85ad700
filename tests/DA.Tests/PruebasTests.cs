/*
 * Integration tests for the test-plan, checklist, certificate, QA-time and reprogramming
 * data-access classes. Most tests follow the same steps: create an RDC through Datos, save a
 * record, then save it again with its key set to check that Insert updates instead of duplicating.
 * They then call Auditoria and read back through the list and single-row queries. Relative dates
 * are built as day offsets from Dia, and Filas turns a result table into an array so LINQ
 * assertions can compare whole columns in row order.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using Xunit;

namespace DA.Tests
{
    public class PruebasTests
    {
        /// <summary>
        /// A fixed day instead of today, so every range and maximum built from it gives the same
        /// result on each run.
        /// </summary>
        static readonly DateTime Dia = new DateTime(2031, 5, 10);

        /// <summary>
        /// All fields are left at their defaults because only the new RDC key is needed.
        /// </summary>
        static int NuevoRDC() => Datos.NuevoRDC(new BERDC());

        static DataRow[] Filas(DataTable dt) => dt.Rows.Cast<DataRow>().ToArray();

        [Fact]
        public void PlanPrueba_GuardarDeNuevoActualiza()
        {
            int intRDC = NuevoRDC();
            var oBE = new BEPlanPrueba { Cod_RDC = intRDC, Fec_Ini_F2 = Dia };
            int intPlan = DAPlanPrueba.Insert(oBE);
            DAPlanPrueba.Auditoria(intPlan, 1);

            // With Cod_Plan set, Insert is expected to return the same key and update the plan.
            // The per-RDC list must still hold a single row, now showing Avance_Real 40.
            oBE.Cod_Plan = intPlan;
            oBE.Avance_Real = 40;
            Assert.Equal(intPlan, DAPlanPrueba.Insert(oBE));

            DataRow fila = Filas(DAPlanPrueba.ObtenerTodosPlanPrueba(intRDC)).Single();
            Assert.Equal(40, fila["Avance_Real"]);
            Assert.Equal(Dia, DAPlanPrueba.ObtenerUnoPlanPrueba(intPlan).Rows[0]["Fec_Ini_F2"]);
        }

        [Fact]
        public void DetallePlan_TareasYFechasDeFase()
        {
            int intPlan = DAPlanPrueba.Insert(new BEPlanPrueba());
            // Local helper that saves one task in subphase 1 of the given phase, with start and
            // end given as day offsets from Dia.
            void Tarea(int intFase, int intTarea, int intIni, int intFin) =>
                DADetallePlanPrueba.Insert(new BEDetallePlanPrueba { Cod_Plan = intPlan, Fase = intFase, Cod_Subfase = 1,
                    Cod_Tarea = intTarea, Fec_ini = Dia.AddDays(intIni), Fec_Fin = Dia.AddDays(intFin) });
            Tarea(1, 1, 2, 7);
            Tarea(2, 1, -5, 20);
            Tarea(1, 2, 0, 5);
            // Same phase and task as the call before, with the start moved from 0 to 1. This is
            // expected to update that detail rather than add one, leaving three rows.
            Tarea(1, 2, 1, 5);

            // The expected sequence 1, 2, 1 is phase 1's tasks 1 and 2 followed by phase 2's task
            // 1. So the listing is ordered by phase, then task, not by save order.
            var tareas = Filas(DADetallePlanPrueba.ObtenerDetallePlanPrueba(intPlan)).Select(r => r["Cod_Tarea"]);
            Assert.Equal(new object[] { 1, 2, 1 }, tareas);
            // Phase 1's tasks span offsets 2 to 7 and 1 to 5, so the earliest start is Dia plus 1
            // and the latest end is Dia plus 7. Phase 2's wider span of minus 5 to 20 must not
            // leak in.
            DataRow fechas = DAPlanPrueba.ObtenerFechasMaximas(intPlan, 1).Tables[0].Rows[0];
            Assert.Equal(Dia.AddDays(1), fechas["Fec_Ini"]);
            Assert.Equal(Dia.AddDays(7), fechas["Fec_Fin"]);
        }

        [Fact]
        public void MaestroCasoPrueba_GuardarYLeer()
        {
            var oBE = new BEMaestroCasoPrueba { Desc_Caso = "caso", Criticidad = 1 };
            int intCaso = DAMaestroCasoPrueba.Insert(oBE);
            DAMaestroCasoPrueba.Auditoria(intCaso, 1);
            oBE.Nro_Caso = intCaso;
            oBE.Criticidad = 3;
            // Re-saving with Nro_Case set updates the case, so the single row now has Criticidad
            // 3. ObtenerTodos(0) lists all cases, and the new one appears exactly once.
            Assert.Equal(intCaso, DAMaestroCasoPrueba.Insert(oBE));

            Assert.Equal(3, Filas(DAMaestroCasoPrueba.ObtenerTodos(intCaso)).Single()["Criticidad"]);
            Assert.Single(DAMaestroCasoPrueba.ObtenerTodos(0).Select($"Nro_Caso = {intCaso}"));
        }

        [Fact]
        public void ChecklistPrueba_PorIteracionDelRDC()
        {
            int intRDC = NuevoRDC();
            int intPrimero = DAChecklistPrueba.Insert(new BEChecklistPrueba { Cod_RDC = intRDC, Nro_Iter = 1 });
            int intSegundo = DAChecklistPrueba.Insert(new BEChecklistPrueba { Cod_RDC = intRDC, Nro_Iter = 2 });
            DAChecklistPrueba.Auditoria(intPrimero, 1);

            var checks = Filas(DAChecklistPrueba.ObtenerTodos(intRDC)).Select(r => r["Nro_Check"]);
            // Both checklists belong to one RDC. Their keys are expected back in creation order,
            // and the per-RDC lookup returns iterations 1 and 2 in that order.
            Assert.Equal(new object[] { intPrimero, intSegundo }, checks);
            Assert.Equal(2, DAChecklistPrueba.ObtenerUnoChecklistPrueba(intSegundo).Rows[0]["Nro_Iter"]);
            var iters = Filas(DAChecklistPrueba.ObtenerUnoChecklistPruebaXCodRDC(intRDC)).Select(r => r["Nro_Iter"]);
            Assert.Equal(new object[] { 1, 2 }, iters);
        }

        [Fact]
        public void DetalleChecklist_CasoGuardadoSeActualiza()
        {
            int intCheck = DAChecklistPrueba.Insert(new BEChecklistPrueba());
            // The third save reuses case 1 with state 2. Only two rows are expected, with case 1
            // overwritten, so a checklist and case pair is kept once.
            foreach (var (intCaso, intEstado) in new[] { (1, 1), (2, 1), (1, 2) })
                DADetalleChecklistPrueba.Insert(new BEDetalleChecklistPrueba { Nro_Check = intCheck, Nro_Caso = intCaso, Estado = intEstado });

            var casos = Filas(DADetalleChecklistPrueba.ObtenerDetalleChecklistPrueba(intCheck))
                .Select(r => ((int)r["Nro_Caso"], (int)r["Estado"]));
            Assert.Equal(new[] { (1, 2), (2, 1) }, casos);
        }

        [Fact]
        public void CertificadoPrueba_GuardarYLeer()
        {
            int intRDC = NuevoRDC();
            var oBE = new BECertificadoPrueba { Cod_RDC = intRDC, Fec_Certi = Dia };
            DACertificadoPrueba.Insert(oBE);
            // Insert's return value is not used here, so the certificate key is read back from the
            // RDC's list before the second save.
            oBE.Cod_Certi = (int)DACertificadoPrueba.ObtenerTodos(intRDC).Rows[0]["Cod_Certi"];
            DACertificadoPrueba.Auditoria(oBE.Cod_Certi, 1);
            oBE.Resultado = "Observado";
            // Saving with Cod_Certi set updates the certificate, so the RDC still has one
            // certificate, now with Resultado "Observado".
            DACertificadoPrueba.Insert(oBE);

            Assert.Single(DACertificadoPrueba.ObtenerTodos(intRDC).Rows);
            Assert.Equal("Observado", DACertificadoPrueba.ObtenerUno(oBE.Cod_Certi).Rows[0]["Resultado"]);
        }

        [Fact]
        public void ReporteDiasAtencionQA_DesdeEnvioAQA()
        {
            int intRDC = NuevoRDC();
            // This stamps the QA send time with the current time. The certificates fall at today
            // plus 4 and today plus 10 days, and only the first lies inside the report range
            // ending at datCerti.
            DARDC.ActualizarFechaEnvioQA(intRDC);
            DateTime datCerti = DateTime.Today.AddDays(4);
            foreach (int intDias in new[] { 0, 6 })
                DACertificadoPrueba.Insert(new BECertificadoPrueba { Cod_RDC = intRDC, Fec_Certi = datCerti.AddDays(intDias) });

            DataRow fila = DACertificadoPrueba.ReporteDiasAtencionQA(DateTime.Today, datCerti).Tables[0].Select($"Cod_Rdc = {intRDC}").Single();
            Assert.Equal(datCerti, fila["Fec_Certi"]);
            // Dias_Atencion is expected in whole days from the send date's day to the certificate
            // date. For example, sent today and certified 4 days later gives 4.
            Assert.Equal((datCerti - ((DateTime)fila["Fec_Env_QA"]).Date).Days, fila["Dias_Atencion"]);
        }

        [Fact]
        public void TiemposPersonalQA_RangoYBorrado()
        {
            int intAqa = Datos.NuevoUsuario(Datos.Unico("aqa"), Guid.Empty);
            int Tarea(int intIni, int intFin) => DATiemposPersonalQA.Insert(new BETiemposPersonalQA
                { Cod_AQA = intAqa, Fec_Ini = Dia.AddDays(intIni), Fec_Fin = Dia.AddDays(intFin) });
            int intDentro = Tarea(0, 5);
            Tarea(30, 32);
            DATiemposPersonalQA.Auditoria(intDentro, 1);

            // The filter runs from day 4 to day 20. The task covering days 0 to 5 matches even
            // though it starts before the filter, so overlapping tasks count. The one at days 30
            // to 32 does not.
            var oFiltro = new BETiemposPersonalQA { Cod_AQA = intAqa, Fec_Ini = Dia.AddDays(4), Fec_Fin = Dia.AddDays(20) };
            Assert.Equal(intDentro, Filas(DATiemposPersonalQA.ObtenerTodos(oFiltro)).Single()["Cod_Tarea"]);

            var oTarea = new BETiemposPersonalQA { Cod_Tarea = intDentro };
            // Delete returns the number of rows removed: 1 the first time, 0 once the task is
            // already gone.
            Assert.Equal(1, DATiemposPersonalQA.Delete(oTarea));
            Assert.Equal(0, DATiemposPersonalQA.Delete(oTarea));
        }

        /// <summary>
        /// Picks a motive by row position, so the tests depend on the row order of the motives
        /// list.
        /// </summary>
        static DataRow Motivo(int i) => DAReprogramacionRDC.ObtenerMotivosReprogramacion().Rows[i];

        [Fact]
        public void ReprogramacionRDC_GuardarYLeer()
        {
            int intRDC = NuevoRDC();
            DataRow mot = Motivo(2);
            Assert.Equal("Cambio de prioridades", mot["Desc_Mot"]);
            // Insert's return value is not used here, so the new Cod_Rep is read from the RDC's
            // only reprogramming afterwards.
            DAReprogramacionRDC.Insert(new BEReprogramacionRDC { Cod_RDC = intRDC, Fec_Fin_Pqa = Dia, Fec_Nvo_Comp = Dia.AddDays(5), Id_Mot = (int)mot["Id_Mot"] });

            DataRow fila = Filas(DAReprogramacionRDC.ObtenerTodos(intRDC)).Single();
            Assert.Equal(new object[] { Dia, Dia.AddDays(5) }, new[] { fila["Fec_Fin_Pqa"], fila["Fec_Nvo_Comp"] });
            int intRep = (int)fila["Cod_Rep"];
            DAReprogramacionRDC.Auditoria(intRep, 1);
            Assert.Equal(mot["Id_Mot"], DAReprogramacionRDC.ObtenerUno(intRep).Rows[0]["Id_Mot"]);
        }

        [Fact]
        public void ReporteReprogramacion_PorNuevaFechaConMotivo()
        {
            int intRDC = NuevoRDC();
            DataRow mot = Motivo(1);
            // The two reprogrammings fall on Dia and Dia plus 60. The report range runs from Dia
            // minus 9 to Dia, so exactly one row is expected: the end bound is inclusive, and the
            // filter applies to the new completion date. The row is joined to its motive text.
            foreach (int intDias in new[] { 0, 60 })
                DAReprogramacionRDC.Insert(new BEReprogramacionRDC { Cod_RDC = intRDC, Fec_Nvo_Comp = Dia.AddDays(intDias), Id_Mot = (int)mot["Id_Mot"] });

            DataRow fila = DAReprogramacionRDC.ReporteReprogramacionRDC(Dia.AddDays(-9), Dia).Tables[0].Select($"Cod_RDC = {intRDC}").Single();
            Assert.Equal(Dia, fila["Fec_Nvo_Comp"]);
            Assert.Equal(mot["Desc_Mot"], fila["Desc_Mot"]);
        }
    }
}
