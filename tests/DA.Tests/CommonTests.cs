/*
 * xUnit tests that call CommonDA directly against the configured database. They check name
 * uniqueness on profiles, the department to province to district lookup chain, and the filtering
 * of ObtenerTodosTipoCambios by its Moneda column.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace DA.Tests
{
    public class CommonTests
    {
        [Fact]
        public void ValidarNombre_TomadoLibreYPropio()
        {
            string strNombre = Datos.Unico("perfil");
            Guid uidPerfilId = Datos.NuevoPerfil(strNombre);

            // A different id with the upper-cased name yields false, so the name match ignores
            // case.
            Assert.False(CommonDA.ValidarNombre(Guid.NewGuid(), 0, strNombre.ToUpper(), "Perfil"));
            // A name that no row has yields true.
            Assert.True(CommonDA.ValidarNombre(Guid.NewGuid(), 0, Datos.Unico("perfil"), "Perfil"));
            // The profile's own id with its own name yields true, so a row does not clash with
            // itself.
            Assert.True(CommonDA.ValidarNombre(uidPerfilId, 0, strNombre, "Perfil"));
        }

        [Fact]
        public void Ubigeo_DeDepartamentoADistritos()
        {
            // Single() fails the test if the data holds no department named 'Lima' or more than
            // one.
            DataRow departamento = CommonDA.ObtenerDepartamentos().Select("Nombre = 'Lima'").Single();
            DataRow provincia = CommonDA.ObtenerProvincias((Guid)departamento["DepartamentoId"]).Select("Nombre = 'Lima'").Single();
            var distritos = CommonDA.ObtenerDistritos((Guid)provincia["ProvinciaId"]).Rows.Cast<DataRow>().Select(r => (string)r["Nombre"]);

            // Assert.Equal compares sequences in order, so the query must return the districts in
            // exactly this order.
            Assert.Equal(new[] { "Miraflores", "San Isidro" }, distritos);
        }

        [Fact]
        public void TipoCambios_FiltraPorMoneda()
        {
            DataTable dt = CommonDA.ObtenerTodosTipoCambios("euro");

            Assert.NotEmpty(dt.Rows);
            Assert.All(dt.Rows.Cast<DataRow>(), r => Assert.Equal("Euro", r["Moneda"]));
            // An empty filter must return more rows than "euro", so an empty string means no
            // filter, not a match on nothing.
            Assert.True(CommonDA.ObtenerTodosTipoCambios("").Rows.Count > dt.Rows.Count);
        }
    }
}
