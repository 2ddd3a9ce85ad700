/*
 * xUnit tests that drive DAObservacion, DADetalleObservacion and DAMaestroObservacion against the
 * database, building their own RDC, informe and detail rows through Datos and the local helpers.
 * Numero draws large random numbers for case, module and type keys, so the counts and filters in
 * each test see only that test's rows even when the shared database holds others. Each test writes
 * rows, reads them back through the matching query method and compares selected columns with Fila.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using Xunit;

namespace DA.Tests
{
    public class ObservacionTests
    {
        /// <summary>
        /// A fixed day keeps the report range tests repeatable; hours and days are added to it to
        /// probe both ends of a range.
        /// </summary>
        static readonly DateTime Dia = new DateTime(2011, 3, 15);

        static int Numero()
        {
            // Next excludes its upper bound, so the largest result is int.MaxValue - 10, and the
            // tests' intCaso + 1 and + 2 stay below int.MaxValue without overflow.
            return Random.Shared.Next(1000000, int.MaxValue - 9);
        }

        static int NuevoInforme(int intCod_RDC)
        {
            // Cod_InfObs is left at 0, so Insert creates a row and returns its new key.
            return DAObservacion.Insert(new BEObservacion { Cod_RDC = intCod_RDC, Nro_Obs = 1 });
        }

        static void NuevaObs(int intCod_InfObs, int intNro_Caso, DateTime datFec_Obs, int intModulo, int intTipo)
        {
            // Fec_Sol is set to the observation date, and Usuario_Obs and Estado are fixed at 1;
            // only the values the tests vary come in as arguments.
            DADetalleObservacion.Insert(new BEDetalleObservacion
            {
                Cod_InfObs = intCod_InfObs, Nro_Caso = intNro_Caso, Fec_Obs = datFec_Obs, Modulo = intModulo,
                Tipo = intTipo, Desc_Obs = "obs " + intNro_Caso, Usuario_Obs = 1, Estado = 1, Fec_Sol = datFec_Obs
            });
        }

        static object[] Fila(DataRow r, params string[] columnas)
        {
            // Values stay boxed, so in Assert.Equal an int column matches only an int, not a long
            // or a short.
            return columnas.Select(c => r[c]).ToArray();
        }

        [Fact]
        public void Observacion_GuardarLeerYActualizar()
        {
            // A blank BERDC is enough, because Datos.NuevoRDC gives it a unique subject and a
            // creation time.
            int intRDC = Datos.NuevoRDC(new BERDC());
            BEObservacion oBE = new BEObservacion { Cod_RDC = intRDC, Nro_Obs = 3, Nro_Pend = 3, usuario_creacion = 7 };
            oBE.Cod_InfObs = DAObservacion.Insert(oBE);
            DataRow r = DAObservacion.ObtenerUnoObservacion(oBE.Cod_InfObs).Rows.Cast<DataRow>().Single();
            // Nro_Soluc was never set, so 0 is expected back.
            Assert.Equal(new object[] { intRDC, 3, 3, 0 }, Fila(r, "Cod_RDC", "Nro_Obs", "Nro_Pend", "Nro_Soluc"));

            oBE.Nro_Pend = 1; oBE.Nro_Soluc = 2;
            // Calling Insert again with Cod_InfObs set must update the row in place and return the
            // same key.
            Assert.Equal(oBE.Cod_InfObs, DAObservacion.Insert(oBE));
            DAObservacion.Auditoria(oBE.Cod_InfObs, 7);

            // Exactly one row for the RDC shows that the second Insert did not add a row.
            r = DAObservacion.ObtenerUnoObservacionXCodRDC(intRDC).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { oBE.Cod_InfObs, 1, 2 }, Fila(r, "Cod_InfObs", "Nro_Pend", "Nro_Soluc"));
            Assert.Equal(oBE.Cod_InfObs, (int)DAObservacion.ObtenerTodos(intRDC).Rows.Cast<DataRow>().Single()["Cod_InfObs"]);
            // With 0 the list is expected to include this informe as well.
            Assert.Contains(DAObservacion.ObtenerTodos(0).Rows.Cast<DataRow>(), x => (int)x["Cod_InfObs"] == oBE.Cod_InfObs);
        }

        [Fact]
        public void DetalleObservacion_GuardarYReplicar()
        {
            int intInf = NuevoInforme(Datos.NuevoRDC(new BERDC()));
            int intCaso = Numero();
            NuevaObs(intInf, intCaso, Dia, 1, 2);
            NuevaObs(intInf, intCaso + 1, Dia, 1, 2);
            // Case intCaso is recorded a second time, a day later, with module 3 and type 4.
            NuevaObs(intInf, intCaso, Dia.AddDays(1), 3, 4);

            DataTable dt = DADetalleObservacion.ObtenerDetalleObservacion(intInf);
            // Three inserts give two rows: one per Nro_Caso, in ascending order.
            Assert.Equal(new[] { intCaso, intCaso + 1 }, dt.Rows.Cast<DataRow>().Select(x => (int)x["Nro_Caso"]));
            // For intCaso the row shows the later observation's date, module and type.
            Assert.Equal(new object[] { Dia.AddDays(1), 3, 4 }, Fila(dt.Rows[0], "Fec_Obs", "Modulo", "Tipo"));

            // ActualizarReplica is keyed by case number alone, not by informe.
            DADetalleObservacion.ActualizarReplica(intCaso, "corregido");
            // The case has two detail rows in one informe, yet a single row comes back, so this
            // query yields one row per informe.
            DataRow r = DADetalleObservacion.ObtenerDatosDetalleObservacion(intCaso).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { intInf, "obs " + intCaso, "corregido" }, Fila(r, "Cod_InfObs", "Desc_Obs", "Replica"));
        }

        [Fact]
        public void Replica_LlegaATodoSuCasoYANingunOtro()
        {
            int intRDC = Datos.NuevoRDC(new BERDC());
            int intInf1 = NuevoInforme(intRDC), intInf2 = NuevoInforme(intRDC);
            int intCaso = Numero();
            // The same case goes into two informes of one RDC, and the next case number goes only
            // into the second.
            NuevaObs(intInf1, intCaso, Dia, 1, 1);
            NuevaObs(intInf2, intCaso, Dia, 1, 1);
            NuevaObs(intInf2, intCaso + 1, Dia, 1, 1);

            DADetalleObservacion.ActualizarReplica(intCaso, "atendido");

            var replicas = DADetalleObservacion.ObtenerDatosDetalleObservacion(intCaso).Rows.Cast<DataRow>();
            // One row per informe, in informe order, both updated by the single ActualizarReplica
            // call.
            Assert.Equal(new object[] { intInf1, intInf2 }, replicas.Select(x => x["Cod_InfObs"]));
            Assert.All(replicas, x => Assert.Equal("atendido", x["Replica"]));
            // The neighbouring case still reads DBNull.Value, so the update reached no other case.
            Assert.Equal(DBNull.Value, DADetalleObservacion.ObtenerDatosDetalleObservacion(intCaso + 1).Rows[0]["Replica"]);
        }

        [Fact]
        public void MaestroObservacion_GuardarLeerYActualizar()
        {
            string strDesc = Datos.Unico("maestro");
            BEMaestroObservacion oBE = new BEMaestroObservacion { Desc_Obs = strDesc, Modulo = 2, Tipo = 3, usuario_creacion = 7 };
            // Insert returns the new Nro_Obs, which is kept on the object so that the next Insert
            // updates instead of adding.
            oBE.Nro_Obs = DAMaestroObservacion.Insert(oBE);
            Assert.Equal(new object[] { strDesc, 2, 3 }, Fila(DAMaestroObservacion.ObtenerTodos(oBE.Nro_Obs).Rows[0], "Desc_Obs", "Modulo", "Tipo"));

            oBE.Desc_Obs = strDesc + "-b"; oBE.Tipo = 5;
            // The update must return the same key.
            Assert.Equal(oBE.Nro_Obs, DAMaestroObservacion.Insert(oBE));
            DAMaestroObservacion.Auditoria(oBE.Nro_Obs, 7);

            // With 0 the list holds every entry, so the row is picked out by its key.
            DataRow r = DAMaestroObservacion.ObtenerTodos(0).Rows.Cast<DataRow>().Single(x => (int)x["Nro_Obs"] == oBE.Nro_Obs);
            Assert.Equal(new object[] { strDesc + "-b", 5 }, Fila(r, "Desc_Obs", "Tipo"));
        }

        [Fact]
        public void ReporteMotivoDevoluciones_CuentaPorTipoEnElRango()
        {
            int intInf = NuevoInforme(Datos.NuevoRDC(new BERDC()));
            int intTipo = Numero(), intCaso = Numero();
            // Three observations of one random type: at 09:00 and 23:00 on Dia, and at midnight
            // the next day.
            NuevaObs(intInf, intCaso, Dia.AddHours(9), 1, intTipo);
            NuevaObs(intInf, intCaso + 1, Dia.AddHours(23), 2, intTipo);
            NuevaObs(intInf, intCaso + 2, Dia.AddDays(1), 1, intTipo);

            // The range Dia to Dia 23:00 counts the 09:00 and 23:00 rows but not the next
            // midnight, so the upper bound is inclusive; module 0 covers both modules 1 and 2.
            DataRow r = DAObservacion.ReporteMotivoDevoluciones(Dia, Dia.AddHours(23), 0).Tables[0].Rows.Cast<DataRow>().Single(x => (int)x["Tipo"] == intTipo);
            // Cantidad is compared as a boxed value, so the column must come back as an int for 2
            // to match.
            Assert.Equal(2, r["Cantidad"]);
        }

        [Fact]
        public void ReporteMotivoDevoluciones_ModuloDejaFueraLosOtros()
        {
            int intInf = NuevoInforme(Datos.NuevoRDC(new BERDC()));
            int intModulo = Numero(), intTipo = Numero(), intCaso = Numero();
            NuevaObs(intInf, intCaso, Dia, intModulo, intTipo);
            // Module and type are both shifted by one on the second row, so filtering on intModulo
            // must leave exactly one row, for intTipo.
            NuevaObs(intInf, intCaso + 1, Dia, intModulo + 1, intTipo + 1);

            // From and to are both Dia, and both observations fall exactly at its midnight.
            DataRow r = DAObservacion.ReporteMotivoDevoluciones(Dia, Dia, intModulo).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { intTipo, 1 }, Fila(r, "Tipo", "Cantidad"));
        }

        [Fact]
        public void ReporteDevolucionesxProgramador_InformesPorDesarrollador()
        {
            string strNombre = Datos.Unico("desa");
            // Guid.Empty serves as the profile, since these users only need an id and a name.
            int intDesa = Datos.NuevoUsuario(strNombre, Guid.Empty), intOtro = Datos.NuevoUsuario(Datos.Unico("desa"), Guid.Empty);
            int intRDC = Datos.NuevoRDC(new BERDC { Cod_Desa = intDesa });
            NuevoInforme(intRDC); NuevoInforme(intRDC);
            // Two informes go on an RDC of intDesa and one on an RDC of the other developer.
            NuevoInforme(Datos.NuevoRDC(new BERDC { Cod_Desa = intOtro }));

            // Today to tomorrow covers the rows just created; filtering by intDesa must give one
            // row counting both of its informes.
            DataRow r = DADetalleObservacion.ReporteDevolucionesxProgramador(DateTime.Today, DateTime.Today.AddDays(1), intDesa).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { intDesa, strNombre, 2 }, Fila(r, "Cod_Desa", "Nombres", "Devoluciones"));

            var todos = DADetalleObservacion.ReporteDevolucionesxProgramador(DateTime.Today, DateTime.Today.AddDays(1), 0).Tables[0].Rows.Cast<DataRow>();
            // With 0 every developer appears, and the other developer's count is 1.
            Assert.Equal(1, todos.Single(x => (int)x["Cod_Desa"] == intOtro)["Devoluciones"]);
            // A range that ends yesterday leaves out everything created now, so no rows come back.
            Assert.Empty(DADetalleObservacion.ReporteDevolucionesxProgramador(DateTime.Today.AddDays(-9), DateTime.Today.AddDays(-1), intDesa).Tables[0].Rows);
        }
    }
}
