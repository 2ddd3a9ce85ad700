/*
 * xUnit tests that write through the data-access classes for requests, Gantt entries, source
 * files, request-source headers and their detail rows, and source history, then read the rows back
 * through those classes' query methods to check the stored columns. Each test makes its own fresh
 * keys with the Datos helpers and NuevaSolicitudFuente. Listings that can also hold other tests'
 * rows are narrowed with DataTable.Select on the keys the test created.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using Xunit;

namespace DA.Tests
{
    public class SolicitudTests
    {
        /// <summary>
        /// Inserts one header for intSol with state 1 and takes its key from Insert, then adds one
        /// detail row per code in fuentes, each with state 1 and observation "pedido". With no
        /// fuentes only the header is created, as SolicitudFuente_GuardaCambiaYBorra relies on.
        /// </summary>
        static int NuevaSolicitudFuente(int intSol, params int[] fuentes)
        {
            int intCod_SolFue = DASolicitudFuente.Insert(new BESolicitudFuente { Cod_Sol = intSol, Est_SolFue = 1 });
            foreach (int intCod_Fue in fuentes)
                DADetalleSolicitudFuente.Insert(new BEDetalleSolicitudFuente { Cod_SolFue = intCod_SolFue, Cod_Fue = intCod_Fue, Est_FueSol = 1, Obs_Fue = "pedido" });
            return intCod_SolFue;
        }

        [Fact]
        public void Solicitud_GuardaYPresenta()
        {
            string strNombre = Datos.Unico("ccnn");
            int intCCNN = Datos.NuevoUsuario(strNombre, Guid.Empty);
            int intSol = Datos.NuevaSolicitud(1);

            // The request key already exists from NuevaSolicitud, yet the presented row is
            // expected to carry the new description and the name of the user passed as Cod_CCNN.
            DASolicitud.Insert(new BESolicitud { Cod_Sol = intSol, Desc_Cam = "editada", Cod_CCNN = intCCNN });
            DASolicitud.Auditoria(intSol, intCCNN);

            var fila = DASolicitud.ObtenerPresentarSolicitud(intSol).Rows[0];
            Assert.Equal(new object[] { "editada", strNombre }, new[] { fila["Desc_Cam"], fila["Nom_CCNN"] });
        }

        [Fact]
        public void Solicitud_CambiaEstadoMotivoYJP()
        {
            int intSol = Datos.NuevaSolicitud(1);

            DASolicitud.ActualizarEstadoSolicitud(intSol, 2);
            // Filtering by this key and state 2 must yield exactly one row, which confirms the
            // state change.
            Assert.Single(DASolicitud.ObtenerTodos(intSol, 2).Rows);

            DASolicitud.ActualizarMotivoSolicitud(intSol, 3, "motivo");
            DASolicitud.ActualizarJPSolicitud(intSol, 41);
            var fila = DASolicitud.ObtenerUno(intSol).Rows[0];
            // Est_Sol is expected to be 3, the state argument of ActualizarMotivoSolicitud,
            // replacing the 2 set earlier.
            Assert.Equal(new object[] { 3, "motivo", 41 }, new[] { fila["Est_Sol"], fila["Motivo"], fila["Cod_JP"] });
        }

        [Fact]
        public void Solicitud_TiemposDesaYQA()
        {
            int intSol = Datos.NuevaSolicitud(1);
            // No row comes back for this request before any development time is recorded.
            Assert.Empty(DASolicitud.ObtenerTodosConCapacity(intSol, 0).Rows);

            DASolicitud.ActualizarTiempoDesarrollo(new BESolicitud { Cod_Sol = intSol, Dias_Desa = 5, Esp_Tec_Desa = "esp" });
            var fila = DASolicitud.ObtenerTodosConCapacity(intSol, 0).Rows[0];
            Assert.Equal(new object[] { 5, "esp" }, new[] { fila["Dias_Desa"], fila["Esp_Tec_Desa"] });

            // Dias_Desa 4 from this overload is not asserted; the expected Est_Sol 5 comes from
            // the last argument of ActualizarTiempoQA, Cod_Desa 51 from this call and Cod_JQA 52
            // from the QA call.
            DASolicitud.ActualizarTiempoDesarrollo(intSol, 4, "esp2", 51);
            DASolicitud.ActualizarTiempoQA(intSol, 52, 5);
            fila = DASolicitud.ObtenerUno(intSol).Rows[0];
            Assert.Equal(new object[] { 5, "esp2", 51, 52 }, new[] { fila["Est_Sol"], fila["Esp_Tec_Desa"], fila["Cod_Desa"], fila["Cod_JQA"] });
        }

        [Fact]
        public void Gantt_GuardaYLista()
        {
            int intSol = Datos.NuevaSolicitud(1);
            var oBE = new BEGantt { Cod_Sol = intSol, Fin_PP = DateTime.Today };
            DAGantt.Insert(oBE);

            // The first Insert has no Cod_Gant, so the generated key is read back from this
            // listing and stored in oBE. The second Insert then targets that same row and is
            // expected to change Total_QA rather than add a row, which the Single check below
            // confirms.
            var fila = DASolicitud.ObtenerTodosConGantt(intSol, 0).Rows[0];
            Assert.Equal(DateTime.Today, fila["Fin_PP"]);
            oBE.Cod_Gant = (int)fila["Cod_Gant"];
            oBE.Total_QA = 4;
            DAGantt.Insert(oBE);
            DAGantt.Auditoria(oBE.Cod_Gant, 1);

            Assert.Equal(4, DAGantt.ObtenerUno(oBE.Cod_Gant).Rows[0]["Total_QA"]);
            // ObtenerTodos(0) also returns rows not made by this test, so Select narrows it to
            // this key.
            Assert.Single(DAGantt.ObtenerTodos(0).Select("Cod_Gant = " + oBE.Cod_Gant));
        }

        [Fact]
        public void Fuente_UpdatePorClave()
        {
            // A second source lets the test check that updating intA leaves intB's Nro_Version at
            // 1.
            int intA = Datos.NuevaFuente(), intB = Datos.NuevaFuente();
            string strNombre = Datos.Unico("renombrada") + ".cs";

            DAFuente.Update(new BEFuente { Cod_Fue = intA, Nom_Fue = strNombre, Nro_Version = 2 });
            DAFuente.ActualizarEstadoFuente(intA, 3);
            var fila = DAFuente.ObtenerUno(intA).Rows[0];
            Assert.Equal(new object[] { strNombre, 2, 3 }, new[] { fila["Nom_Fue"], fila["Nro_Version"], fila["Est_Fue"] });
            Assert.Equal(1, DAFuente.ObtenerUno(intB).Rows[0]["Nro_Version"]);

            // Only Cod_Fue is set, so the delete is expected to work by key alone.
            DAFuente.Delete(new BEFuente { Cod_Fue = intA });
            Assert.Empty(DAFuente.ObtenerUno(intA).Rows);
        }

        [Fact]
        public void Fuente_PedidasPorSolicitud()
        {
            int intSol = Datos.NuevaSolicitud(1);
            int intA = Datos.NuevaFuente(), intB = Datos.NuevaFuente();
            NuevaSolicitudFuente(intSol, intA);
            // The request linked to intB is a control: only intA must come back for intSol with
            // "FUENTE", and another type string must match nothing.
            NuevaSolicitudFuente(Datos.NuevaSolicitud(1), intB);

            Assert.Equal(intA, DAFuente.ObtenerTodosxRDC("FUENTE", intSol).Rows.Cast<DataRow>().Single()["Cod_Fue"]);
            Assert.Empty(DAFuente.ObtenerTodosxRDC("otra", intSol).Rows);
        }

        [Fact]
        public void Fuente_ReporteMasUtilizadas()
        {
            int intA = Datos.NuevaFuente(), intB = Datos.NuevaFuente();
            // intA is used by two RDCs and intB by one, so today's counts are 2 and 1, listed with
            // intA first.
            Datos.NuevoRDC(new BERDC(), intA, intB);
            Datos.NuevoRDC(new BERDC(), intA);

            DateTime datHoy = DateTime.Today;
            string strMias = "Cod_Fue IN (" + intA + ", " + intB + ")";
            var mias = DAFuente.ReporteFuentesMasUtilizados(datHoy, datHoy).Tables[0].Select(strMias);
            Assert.Equal(new[] { (intA, 2), (intB, 1) }, mias.Select(r => ((int)r["Cod_Fue"], (int)r["Cantidad"])));
            // A range ending yesterday must exclude everything created today.
            Assert.Empty(DAFuente.ReporteFuentesMasUtilizados(datHoy.AddDays(-2), datHoy.AddDays(-1)).Tables[0].Select(strMias));
        }

        [Fact]
        public void SolicitudFuente_GuardaCambiaYBorra()
        {
            int intSol = Datos.NuevaSolicitud(1);
            // Two headers on one request, so the 0,0 listing below must contain both keys.
            int intClave = NuevaSolicitudFuente(intSol), intOtra = NuevaSolicitudFuente(intSol);
            DASolicitudFuente.Auditoria(intClave, 1);

            DASolicitudFuente.Actualiza_RutaSolFue(intClave, intSol, "r2");
            DASolicitudFuente.Actualiza_EstadoSolFue(intClave, 2);
            Assert.Equal("r2", DASolicitudFuente.ObtenerUno(intClave).Rows[0]["Rut_SolFue"]);
            Assert.Single(DASolicitudFuente.ObtenerTodos(intClave, 2).Rows);
            // After the state change to 2, the key matches state 2 and no longer state 1.
            Assert.Empty(DASolicitudFuente.ObtenerTodos(intClave, 1).Rows);
            Assert.Equal(2, DASolicitudFuente.ObtenerTodos(0, 0).Select("Cod_SolFue IN (" + intClave + "," + intOtra + ")").Length);

            DASolicitudFuente.Delete(new BESolicitudFuente { Cod_SolFue = intClave });
            Assert.Empty(DASolicitudFuente.ObtenerUno(intClave).Rows);
        }

        [Fact]
        public void DetalleSolicitudFuente_EstadoYRespuesta()
        {
            int intA = Datos.NuevaFuente(), intB = Datos.NuevaFuente();
            int intSolFue = NuevaSolicitudFuente(Datos.NuevaSolicitud(1), intA, intB);

            var oA = new BEDetalleSolicitudFuente { Cod_SolFue = intSolFue, Cod_Fue = intA, Est_FueSol = 2 };
            DADetalleSolicitudFuente.Update(oA);
            // ObtenerUno is expected to match on state as well: the row is found with state 2 and
            // keeps "pedido", but not with state 1.
            Assert.Equal("pedido", DADetalleSolicitudFuente.ObtenerUno(oA).Rows[0]["Obs_Fue"]);
            oA.Est_FueSol = 1;
            Assert.Empty(DADetalleSolicitudFuente.ObtenerUno(oA).Rows);

            DADetalleSolicitudFuente.ActualizaRptaSolicitudFuente(intSolFue, intA, 3, "atendida");
            // The response sets state 3 and "atendida"; ObtenerDetalle is expected to also carry
            // the source name from the source table.
            var fila = DASolicitudFuente.ObtenerDetalle(intSolFue, intA).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { 3, "atendida", DAFuente.ObtenerUno(intA).Rows[0]["Nom_Fue"] }, new[] { fila["Est_FueSol"], fila["Obs_Fue"], fila["Nom_Fue"] });

            // The state is set to 3 to match the stored row before deleting; afterwards only intB
            // remains under this header.
            oA.Est_FueSol = 3;
            DADetalleSolicitudFuente.Delete(oA);
            Assert.Equal(intB, DASolicitudFuente.ObtenerDetalle(intSolFue, 0).Rows.Cast<DataRow>().Single()["Cod_Fue"]);
            Assert.Single(DADetalleSolicitudFuente.ObtenerTodos().Select("Cod_SolFue = " + intSolFue));
        }

        [Fact]
        public void HistorialFuente_DevuelveClave()
        {
            var oBE = new BEHistorialFuente { Cod_Fue = Datos.NuevaFuente(), Fecha = DateTime.Today };
            int intPrimera = DAHistorialFuente.Insert(oBE);
            // Inserting the same object twice is expected to add a second history row with a
            // larger key.
            Assert.True(DAHistorialFuente.Insert(oBE) > intPrimera);
        }
    }
}
