/*
 * Integration tests for the emergency and reversal request data-access classes, run against the
 * real data store. Each test creates its own requests and sources through Datos, calls the method
 * under test, then reads the result back through the matching query. Static helpers create an
 * emergency request, build the detail table that IngresoDetalle reads, and reduce a result table
 * to sorted source codes or to one keyed row. That lets assertions compare whole sets of keys at
 * once.
 */
using System;
using System.Data;
using System.Linq;
using BE;
using Xunit;

namespace DA.Tests
{
    public class PasesTests
    {
        /// <summary>
        /// Cod_Sol_Emergencia is left at its default, so Insert creates a new request and the
        /// returned value is its new key. Only state 1 and the completion date d are filled.
        /// </summary>
        static int NuevaEmergencia(DateTime d)
        {
            return DASolicitudEmergencia.Insert(new BESolicitudEmergencia { Est_Sol_Eme = 1, Fec_Comp = d });
        }

        /// <summary>
        /// Builds the column layout IngresoDetalle expects, with one row per source code plus fixed
        /// text and today's date. Cod_Fue is typed int because Fuentes casts it straight to int.
        /// </summary>
        static DataTable Detalle(params int[] fuentes)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Cod_Fue", typeof(int));
            dt.Columns.Add("Desc_Cam");
            dt.Columns.Add("Ruta_Origen");
            dt.Columns.Add("Fec_Fue", typeof(DateTime));
            foreach (int intCod_Fue in fuentes)
                dt.Rows.Add(intCod_Fue, "cambio", "ruta", DateTime.Today);
            return dt;
        }

        static int[] Fuentes(DataTable dt)
        {
            // An empty filter with sort "Cod_Fue" returns every row ordered by source code. The
            // expected arrays in the tests are written in creation order, so they match only when
            // later sources get larger codes.
            return dt.Select("", "Cod_Fue").Select(r => (int)r["Cod_Fue"]).ToArray();
        }

        static DataRow Fila(DataTable dt, string strColumna, int intCod)
        {
            // Builds a filter such as "Cod_Fue = 42". SingleOrDefault returns null when nothing
            // matches, which the exclusion checks use, and throws if two rows share the key.
            return dt.Select(strColumna + " = " + intCod).SingleOrDefault();
        }

        static string Nombre(int intCod)
        {
            // The expected name is read from the stored source, so the join checks do not depend
            // on how Datos names sources.
            return (string)DAFuente.ObtenerUno(intCod).Rows[0]["Nom_Fue"];
        }

        [Fact]
        public void SolicitudEmergencia_GuardarActualizarYLeer()
        {
            int intCod = NuevaEmergencia(DateTime.Today);
            string strDesc = Datos.Unico("motivo");
            // Insert with an existing key is expected to update that request in place and return
            // the same key rather than create a new one.
            Assert.Equal(intCod, DASolicitudEmergencia.Insert(new BESolicitudEmergencia { Cod_Sol_Emergencia = intCod, Desc_Mot = strDesc, Est_Sol_Eme = 1, Fec_Comp = DateTime.Today }));
            DASolicitudEmergencia.Auditoria(intCod, 1);
            DASolicitudEmergencia.Actualiza_Estado(intCod, 3);
            DASolicitudEmergencia.Actualiza_Resultados(intCod, "exito");

            // Once the state has been moved to 3, querying with state 1 must be empty while state
            // 3 gives exactly one row. So ObtenerTodos filters on both key and state.
            Assert.Empty(DASolicitudEmergencia.ObtenerTodos(intCod, 1).Rows);
            DataRow dr = DASolicitudEmergencia.ObtenerTodos(intCod, 3).Select().Single();
            Assert.Equal(new object[] { strDesc, "exito" }, new[] { dr["Desc_Mot"], dr["Resultados"] });
            // With zero for both arguments, ObtenerTodos is expected to list every request, the
            // new one included.
            Assert.NotNull(Fila(DASolicitudEmergencia.ObtenerTodos(0, 0), "Cod_Sol_Emergencia", intCod));
        }

        [Fact]
        public void IngresoDetalle_ReemplazaFuentes()
        {
            int f1 = Datos.NuevaFuente(), f2 = Datos.NuevaFuente(), f3 = Datos.NuevaFuente();
            var oBE = new BEDetalleSolicitudEmergencia { Cod_Sol_Emergencia = NuevaEmergencia(DateTime.Today) };
            DADetalleSolicitudEmergencia.IngresoDetalle(oBE, Detalle(f1, f2));

            DataTable dt = DADetalleSolicitudEmergencia.ObtenerTodos(oBE);
            Assert.Equal(new[] { f1, f2 }, Fuentes(dt));
            Assert.Equal(Nombre(f1), Fila(dt, "Cod_Fue", f1)["Nom_Fue"]);

            // The table returned by ObtenerTodos is fed back as input. The added row follows that
            // table's wider column order, not Detalle's layout. After saving, only f2 and f3 are
            // expected, so IngresoDetalle replaces the whole source set.
            dt.Rows.Remove(Fila(dt, "Cod_Fue", f1));
            dt.Rows.Add(oBE.Cod_Sol_Emergencia, f3, null, "nuevo", "ruta", DateTime.Today);
            DADetalleSolicitudEmergencia.IngresoDetalle(oBE, dt);
            Assert.Equal(new[] { f2, f3 }, Fuentes(DADetalleSolicitudEmergencia.ObtenerTodos(oBE)));

            // Setting Cod_Fue on the entity does not narrow the replacement: saving a table
            // holding only f1 still leaves exactly f1.
            oBE.Cod_Fue = f3;
            DADetalleSolicitudEmergencia.IngresoDetalle(oBE, Detalle(f1));
            Assert.Equal(new[] { f1 }, Fuentes(DADetalleSolicitudEmergencia.ObtenerTodos(oBE)));
        }

        [Fact]
        public void IngresoDetalle_FilaSinColumnaConservaFuentes()
        {
            int f1 = Datos.NuevaFuente(), f2 = Datos.NuevaFuente();
            var oBE = new BEDetalleSolicitudEmergencia { Cod_Sol_Emergencia = NuevaEmergencia(DateTime.Today) };
            DADetalleSolicitudEmergencia.IngresoDetalle(oBE, Detalle(f1));

            DataTable dt = Detalle(f2);
            // With Fec_Fue removed the save must throw. The earlier f1 detail must also survive,
            // so a failed replacement may not leave a partial delete behind.
            dt.Columns.Remove("Fec_Fue");
            Assert.ThrowsAny<Exception>(() => DADetalleSolicitudEmergencia.IngresoDetalle(oBE, dt));
            Assert.Equal(new[] { f1 }, Fuentes(DADetalleSolicitudEmergencia.ObtenerTodos(oBE)));
        }

        [Fact]
        public void ReportePasesEmergencia_RangoConFuentes()
        {
            DateTime d = DateTime.Today.AddYears(-3);
            // intIni sits exactly on the range start (d minus 2 days), intFin exactly on the range
            // end (d plus 15 hours), and intFuera one day before the start. This shows both bounds
            // are inclusive.
            int intIni = NuevaEmergencia(d.AddDays(-2)), intFin = NuevaEmergencia(d.AddHours(15)), intFuera = NuevaEmergencia(d.AddDays(-3));
            int f1 = Datos.NuevaFuente();
            DADetalleSolicitudEmergencia.IngresoDetalle(new BEDetalleSolicitudEmergencia { Cod_Sol_Emergencia = intFin }, Detalle(f1));

            DataTable dt = DASolicitudEmergencia.ReportePasesEmergencia(d.AddDays(-2), d.AddHours(15)).Tables[0];
            Assert.NotNull(Fila(dt, "Cod_Sol_Emergencia", intIni));
            Assert.Null(Fila(dt, "Cod_Sol_Emergencia", intFuera));
            // The report joins each request to its detail sources, so intFin's row carries f1's
            // name.
            Assert.Equal(Nombre(f1), Fila(dt, "Cod_Sol_Emergencia", intFin)["Nom_Fue"]);
        }

        static int NuevaReversa(int intCod_RDC)
        {
            return DASolicitudReversa.Insert(new BESolicitudReversa { Cod_RDC = intCod_RDC, Est_Sol_Rev = 1 });
        }

        [Fact]
        public void SolicitudReversa_GuardarActualizarYLeerPorEstado()
        {
            int intRdc = Datos.NuevoRDC(new BERDC());
            int intCod = NuevaReversa(intRdc);
            string strMotivo = Datos.Unico("motivo");
            // The same upsert pattern as for emergencies: saving with the existing key returns
            // that key.
            Assert.Equal(intCod, DASolicitudReversa.Insert(new BESolicitudReversa { Cod_Sol_Reversa = intCod, Cod_RDC = intRdc, Motivo_Cambio = strMotivo, Est_Sol_Rev = 1 }));
            DASolicitudReversa.Auditoria(intCod, 1);
            DASolicitudReversa.Actualiza_Estado(intCod, 2);
            DASolicitudReversa.Actualiza_ComentarioJP(intCod, "visto");
            DASolicitudReversa.Actualiza_Resultados(intCod, "revertido");
            DASolicitudEmergencia.Actualiza_Observaciones(intCod, "obs control");

            DataRow dr = DASolicitudReversa.ObtenerUno(intCod).Select().Single();
            Assert.Equal(new object[] { intRdc, strMotivo, 2, "visto", "obs control", "revertido" },
                new[] { dr["Cod_RDC"], dr["Motivo_Cambio"], dr["Est_Sol_Rev"], dr["Comentario_JP"], dr["Obs_Control_Cambio"], dr["Resultados_PP"] });
            DASolicitudReversa.Actualiza_Observaciones(intCod, "otra obs");
            // Actualiza_Observaciones overwrites the earlier text. ObtenerXEstado filters on key
            // and state, so state 1 is empty once the request is in state 2.
            Assert.Equal("otra obs", DASolicitudReversa.ObtenerXEstado(intCod, 2).Select().Single()["Obs_Control_Cambio"]);
            Assert.Empty(DASolicitudReversa.ObtenerXEstado(intCod, 1).Rows);
        }

        [Fact]
        public void DetalleReversa_FuentesDelRDCConFechas()
        {
            int f1 = Datos.NuevaFuente(), f2 = Datos.NuevaFuente(), f3 = Datos.NuevaFuente();
            int intRdc = Datos.NuevoRDC(new BERDC(), f1, f2, f3);
            int intCod = NuevaReversa(intRdc);
            DateTime d = DateTime.Today;
            // Arguments are the new date followed by the previous date, matching Fec_Nueva and
            // Fec_Ant in the read below.
            DASolicitudReversa.Insert_DetalleSolicitudReversa(intCod, f1, d.AddDays(1), d);
            DASolicitudEmergencia.Insert_DetalleSolicitudReversa(intCod, f2, d.AddDays(2), d.AddDays(-1));

            // The RDC has three sources but only f1 and f2 get reversal details. ObtenerDetalle
            // still lists all three, with DBNull dates for f3, so every RDC source appears whether
            // or not it has a detail.
            DataTable dt = DASolicitudReversa.ObtenerDetalle(intCod, intRdc);
            Assert.Equal(new[] { f1, f2, f3 }, Fuentes(dt));
            DataRow r1 = Fila(dt, "Cod_Fue", f1), r2 = Fila(dt, "Cod_Fue", f2), r3 = Fila(dt, "Cod_Fue", f3);
            Assert.Equal(Nombre(f1), r1["Nom_Fue"]);
            Assert.Equal(new object[] { d.AddDays(1), d, d.AddDays(2), d.AddDays(-1), DBNull.Value },
                new[] { r1["Fec_Nueva"], r1["Fec_Ant"], r2["Fec_Nueva"], r2["Fec_Ant"], r3["Fec_Nueva"] });
        }

        [Fact]
        public void ReportePasesReversados_RangoConFuentes()
        {
            // The reversal uses RDC code 0, so the report row is expected even without a real RDC
            // behind it.
            int f1 = Datos.NuevaFuente(), intCod = NuevaReversa(0);
            DateTime d = DateTime.Today;
            DASolicitudReversa.Insert_DetalleSolicitudReversa(intCod, f1, d, d.AddDays(-1));

            DataRow dr = Fila(DASolicitudReversa.ReportePasesReversados(d, d.AddDays(1)).Tables[0], "Cod_Sol_Reversa", intCod);
            Assert.Equal(Nombre(f1), dr["Nom_Fue"]);
            // The range from five days back to yesterday contains the previous date d minus 1 but
            // not the new date d. The row is still expected to be absent, so matching the previous
            // date alone does not put a reversal in the report.
            Assert.Null(Fila(DASolicitudReversa.ReportePasesReversados(d.AddDays(-5), d.AddDays(-1)).Tables[0], "Cod_Sol_Reversa", intCod));
        }
    }
}
