/*
 * Integration tests for the RDC data-access class and its detail and content tables. Rdc builds an
 * entity tied to a fresh solicitud created in state 10, and Datos.NuevoRDC saves it with optional
 * source codes. The tests then drive updates and lookups on that RDC. Claves and Solo reduce
 * result tables to key arrays, so an assertion fails both when the RDC is missing and when any
 * unrelated row appears.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using Xunit;

namespace DA.Tests
{
    public class RDCTests
    {
        static BERDC Rdc(int intEstado) => new BERDC { Cod_Sol = Datos.NuevaSolicitud(10), Est_Rdc = intEstado };

        static int Persona(string strNombres) => Datos.NuevoUsuario(strNombres, Guid.Empty);

        /// <summary>
        /// Casts every value of the column to int, so it suits integer columns only. By default it
        /// reads the RDC key.
        /// </summary>
        static int[] Claves(DataTable dt, string strColumna = "Cod_Rdc") => dt.Rows.Cast<DataRow>().Select(r => (int)r[strColumna]).ToArray();

        static void Solo(int intRdc, DataTable dt) => Assert.Equal(new[] { intRdc }, Claves(dt));

        [Fact]
        public void IngresoRDC_GuardaYAlRepetirReemplazaDetalle()
        {
            int intF1 = Datos.NuevaFuente(), intF2 = Datos.NuevaFuente();
            BERDC oBE = Rdc(1);
            int intRdc = Datos.NuevoRDC(oBE, intF1, intF2);
            // Saving the RDC is expected to move its solicitud from state 10 to state 12.
            Assert.Equal(12, DASolicitud.ObtenerTodos(oBE.Cod_Sol, 0).Rows[0]["Est_Sol"]);
            DataTable dt = DARDC.ObtenerDetalleRDC(intRdc);
            Assert.Equal(new[] { intF1, intF2 }, Claves(dt, "Cod_Fue"));
            // Detail rows carry the joined source name. The prefix check depends on how Datos
            // names new sources.
            Assert.StartsWith("fuente-", (string)dt.Rows[0]["Nom_Fue"]);
            // With Cod_Rdc set, saving again with only f2 replaces the detail set instead of
            // adding to it.
            oBE.Cod_Rdc = intRdc;
            Datos.NuevoRDC(oBE, intF2);
            Assert.Equal(new[] { intF2 }, Claves(DARDC.ObtenerDetalleRDC(intRdc), "Cod_Fue"));
        }

        [Fact]
        public void IngresoRDC_FilaSinColumnaNoGuardaNada()
        {
            int intSol = Datos.NuevaSolicitud(10);
            DataTable dt = Datos.DetalleRDC(1);
            // With Desc_Cam_Fue dropped, IngresoRDC must throw exactly Exception, since
            // Assert.Throws rejects subtypes. Afterwards no RDC exists for the solicitud and its
            // state is still 10, so the failed save leaves no partial changes.
            dt.Columns.Remove("Desc_Cam_Fue");
            Assert.Throws<Exception>(() => DARDC.IngresoRDC(new BERDC { Cod_Sol = intSol }, dt));
            Assert.Empty(DARDC.ObtenerTodosRDC(intSol, 0).Rows);
            Assert.Equal(10, DASolicitud.ObtenerTodos(intSol, 0).Rows[0]["Est_Sol"]);
        }

        [Fact]
        public void Lecturas_PorPersonaEstadoYSolicitud()
        {
            BERDC oBE = Rdc(1);
            // The chained assignment stores the user on the entity and keeps the same key for the
            // queries below.
            int intUsu = oBE.Cod_Desa = Persona(Datos.Unico("desa"));
            int intRdc = Datos.NuevoRDC(oBE);
            Solo(intRdc, DARDC.ObtenerTodosLogueados(intUsu, 0));
            Solo(intRdc, DARDC.ObtenerRDCPorEstado(intUsu, intRdc, 1));
            // The RDC is in state 1, so asking for state 2 must return nothing.
            Assert.Empty(DARDC.ObtenerRDCPorEstado(intUsu, 0, 2).Rows);
            Solo(intRdc, DARDC.ObtenerTodosRDC(oBE.Cod_Sol, 0));
        }

        [Fact]
        public void Seguimiento_ActualizaElRDC()
        {
            int intRdc = Datos.NuevoRDC(Rdc(1));
            DARDC.ActualizarMotivoRDC(intRdc, 2, "devuelto");
            DARDC.ActualizarFechaEnvioQA(intRdc);
            DARDC.ActualizarAccionTomarRDC(intRdc, "corregir");
            // Distinct negative values show which argument lands where. Only the first is checked,
            // and it is expected in Cod_AQA.
            DARDC.ActualizarDatosRDC(intRdc, -1, -2, -3, -4, -5, -6);
            DataRow r = DARDC.ObtenerUno(intRdc).Rows[0];
            Assert.Equal(new object[] { 2, "devuelto", "corregir", -1 }, new[] { r["Est_Rdc"], r["Motivo"], r["Accion_Tomar"], r["Cod_AQA"] });
            // ActualizarFechaEnvioQA is expected to stamp the current time. The one-minute margin
            // covers the time the test takes to run.
            Assert.True(DateTime.Now - (DateTime)r["Fec_Env_QA"] < TimeSpan.FromMinutes(1));
            DateTime dia = new DateTime(2030, 1, 15);
            // After the pass update sets state 6 and the date, ActualizarPaseRDC is given 1 and
            // Auditoria runs. Est_Rdc must still read 6 afterwards.
            DARDC.ActualizarPaseProduccion(intRdc, 6, dia, "ventana");
            DARDC.ActualizarPaseRDC(intRdc, 1, "cambios", "conforme");
            DARDC.Auditoria(intRdc, 1);
            r = DARDC.ObtenerUno(intRdc).Rows[0];
            Assert.Equal(new object[] { 6, dia, "ventana" }, new[] { r["Est_Rdc"], r["FechaPaseProduccion"], r["AConsiderar"] });
        }

        [Fact]
        public void Acciones_PorPerfilYPendientes()
        {
            Guid uidPerfil = Datos.NuevoPerfil(Datos.Unico("perfil"));
            int intUsu = Datos.NuevoUsuario(Datos.Unico("jqa"), uidPerfil);
            int intRdc = Datos.NuevoRDC(Rdc(2));
            DARDC.ActualizarAccionesRDCPorPerfil(intUsu, intRdc, "c", "pendiente", 0, "o");
            // ValidarAccionesRDC returns 1 while an action is saved with flag 0. Re-saving the
            // same action with flag 1 brings it to 0, so the second call updates rather than adds.
            Assert.Equal(1, DARDC.ValidarAccionesRDC(intRdc));
            DARDC.ActualizarAccionesRDCPorPerfil(intUsu, intRdc, "c", "conforme", 1, "o");
            Assert.Equal(0, DARDC.ValidarAccionesRDC(intRdc));
            DataRow r = DARDC.ObtenerAccionesRDCPorPerfil(intUsu, intRdc).Rows[0];
            Assert.Equal(new object[] { uidPerfil, "conforme" }, new[] { r["PerfilId"], r["Resultados"] });
            // Repeated evaluation calls are only expected not to throw; nothing is read back.
            DARDC.ActualizarEvaluacionRDC(1, intRdc, "a");
            DARDC.ActualizarEvaluacionRDC(1, intRdc, "b");
        }

        [Fact]
        public void ValidarRangosFechas_EnOrdenDesdeLaCreacion()
        {
            BERDC oBE = Rdc(1);
            DateTime dia = new DateTime(2020, 3, 10);
            // Creation is at 15:00. A range starting at midnight of that day is accepted, so the
            // check compares whole days. Starting a day earlier, or ending before the start, gives
            // 0.
            oBE.fecha_creacion = dia.AddHours(15);
            int intRdc = Datos.NuevoRDC(oBE);
            Assert.Equal(1, DARDC.ValidarRangosFechas(intRdc, dia, dia.AddDays(9)));
            Assert.Equal(0, DARDC.ValidarRangosFechas(intRdc, dia.AddDays(-1), dia.AddDays(9)));
            Assert.Equal(0, DARDC.ValidarRangosFechas(intRdc, dia.AddDays(9), dia.AddDays(2)));
        }

        [Fact]
        public void ListasPorEstado_CadaUnaConElSuyo()
        {
            int intRdc = Datos.NuevoRDC(Rdc(1));
            Func<int, DataTable>[] listas = { DARDC.ObtenerTodosRDCTentativas, DARDC.ObtenerTodosRDCQA, DARDC.ObtenerTodosContenidoRDCQA, DARDC.ObtenerTodosPruebaQA, DARDC.ObtenerTodosPruebaUsuario };
            for (int i = 0; i < listas.Length; i++)
            {
                // State i plus 1 is set in turn. Exactly list i must return the RDC each time, so
                // each list shows one state only: state 3, for example, appears only in
                // ObtenerTodosContenidoRDCQA.
                DARDC.ActualizarEstadoRDC(intRdc, i + 1);
                Assert.Equal(new[] { i }, Enumerable.Range(0, 5).Where(j => listas[j](intRdc).Rows.Count > 0));
            }
        }

        [Fact]
        public void Reporte_ConNombresYCorreos()
        {
            string strAqa = Datos.Unico("aqa"), strDesa = Datos.Unico("desa");
            BERDC oBE = Rdc(2);
            oBE.Cod_AQA = Persona(strAqa);
            oBE.Cod_Desa = Persona(strDesa);
            int intRdc = Datos.NuevoRDC(oBE);
            DataRow r = DARDC.RDCReporte(intRdc).Tables[0].Rows[0];
            Assert.Equal(new object[] { oBE.Asunto_Rdc, 12, strAqa, strDesa }, new[] { r["Asunto_Rdc"], r["Est_Sol"], r["Nom_AQA"], r["Nom_Desa"] });
            // RDCMails is expected to return the analyst's e-mail before the developer's. Each
            // address is built from the person's name.
            Assert.Equal(new[] { strAqa + "@qa.pe", strDesa + "@qa.pe" }, DARDC.RDCMails(intRdc).Rows.Cast<DataRow>().Select(m => m["Email"]));
        }

        [Fact]
        public void HistorialPorAnalista_CreadosEnElRango()
        {
            BERDC oBE = Rdc(2);
            int intAqa = oBE.Cod_AQA = Persona(Datos.Unico("aqa"));
            DateTime dia = oBE.fecha_creacion = new DateTime(2019, 5, 31);
            int intRdc = Datos.NuevoRDC(oBE);
            // A range ending exactly on the creation day includes the RDC; one starting the next
            // day excludes it.
            Solo(intRdc, DARDC.ReporteHistorialRDCxAnalistaQA(dia.AddDays(-30), dia, intAqa).Tables[0]);
            Assert.Empty(DARDC.ReporteHistorialRDCxAnalistaQA(dia.AddDays(1), dia.AddDays(30), intAqa).Tables[0].Rows);
        }

        [Fact]
        public void DetalleRdc_InsertaActualizaYElimina()
        {
            int intRdc = Datos.NuevoRDC(Rdc(1));
            BEDetalleRdc oBE = new BEDetalleRdc { Cod_Fue = Datos.NuevaFuente() };
            DADetalleRdc.Insert(oBE);
            oBE.Cod_Rdc = (int)DADetalleRdc.ObtenerTodos().Select("Cod_Fue = " + oBE.Cod_Fue).Single()["Cod_Rdc"];
            Assert.True(oBE.Cod_Rdc > intRdc);
            // Update is expected to change the version of this detail only. ObtenerUno then
            // returns one row with Version 3, and after Delete it returns none.
            oBE.Version = 3;
            DADetalleRdc.Update(oBE);
            Assert.Equal(new[] { 3 }, Claves(DADetalleRdc.ObtenerUno(oBE), "Version"));
            DADetalleRdc.Delete(oBE);
            Assert.Empty(DADetalleRdc.ObtenerUno(oBE).Rows);
        }

        [Fact]
        public void ContenidoRDC_GuardaYActualiza()
        {
            int intRdc = Datos.NuevoRDC(Rdc(3));
            BEContenidoRDC oBE = new BEContenidoRDC { Nro_Check = 1, Cod_RDC = intRdc, Rspta1 = 1 };
            DAContenidoRDC.Insert(oBE);
            oBE.Rspta10 = 2;
            // The second save reuses check 1 and the same RDC, so it updates the one content row.
            // Rspta10 becomes 2 while Rspta1 stays 1.
            DAContenidoRDC.Insert(oBE);
            DAContenidoRDC.Auditoria(1, 1);
            Assert.Equal(new[] { 2 }, Claves(DAContenidoRDC.ObtenerContenidoRDCPorCodRDC(intRdc), "Rspta10"));
            Assert.Equal(new[] { 1 }, Claves(DARDC.ObtenerContenidoRDCPorCodRDC(intRdc), "Rspta1"));
        }
    }
}
