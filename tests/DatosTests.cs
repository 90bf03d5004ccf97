/*
 * Tests the site's create, search, edit, delete and validation jobs end to end through Navegador,
 * which posts each page's form and reads the grid back as "id|nombre|edad|email" strings. Each
 * test works on its own block of ids (101, 201, 301, 401, 501 and up), so tests that share one
 * database do not touch each other's rows.
 */
using System.Threading.Tasks;

namespace PruebaTecnica.Tests
{
    /// <summary>The data jobs, each on ids of its own, against the database that run.sh starts empty.</summary>
    public class DatosTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts with its own cookies and
        /// page state.
        /// </summary>
        readonly Navegador navegador = new Navegador();

        [Fact]
        public async Task CrearVuelveALaListaQueMuestraElUsuario()
        {
            // The ampersand checks that the name survives HTML encoding in the grid, since Filas
            // decodes each cell.
            await navegador.Crear("101", "Ana & Luis", "30", "ana@example.com");
            // Url is the address after redirects, so a successful create must end on the list
            // page.
            Assert.EndsWith("/Default.aspx", navegador.Url);
            Assert.Contains("101|Ana & Luis|30|ana@example.com", navegador.Filas());
        }

        [Fact]
        public async Task BuscarLlenaLosCamposYUnIdQueNoEstaLosVacia()
        {
            await navegador.Crear("201", "Bea", "41", "bea@example.com");
            await navegador.Enviar(("txtIdBuscador", "201"), ("btnBuscar", "Buscar"));
            Assert.Equal(new[] { "Bea", "41", "bea@example.com" }, CamposDelBuscador());

            // No row 299 was created, so the search must clear all three fields rather than keep
            // Bea's values.
            await navegador.Enviar(("txtIdBuscador", "299"), ("btnBuscar", "Buscar"));
            Assert.Equal(new[] { "", "", "" }, CamposDelBuscador());
        }

        string[] CamposDelBuscador()
        {
            return new[] { navegador.Valor("txtNombreBuscador"), navegador.Valor("txtEdadBuscador"), navegador.Valor("txtEmailBuscador") };
        }

        [Fact]
        public async Task EditarCargaLaFilaYActualizarLaGuarda()
        {
            await navegador.Crear("301", "Carla", "25", "carla@example.com");
            // The row is loaded twice: once by the id in the query, then through the grid's Editar
            // command, which must redirect to Editar.aspx?id=301.
            await navegador.Abrir("/Editar?id=301");
            Assert.Equal("Carla", navegador.Valor("txtNombreActualizar"));
            await navegador.Abrir("/Default");
            await navegador.Comando("Editar", "301");
            Assert.EndsWith("/Editar.aspx?id=301", navegador.Url);
            Assert.Equal("Carla", navegador.Valor("txtNombreActualizar"));

            await navegador.Enviar(("txtNombreActualizar", "Carla Ruiz"), ("txtEdadActualizar", "26"), ("txtEmailActualizar", "cr@example.com"), ("btnActualizar", "Actualizar"));
            Assert.Contains("301|Carla Ruiz|26|cr@example.com", navegador.Filas());
        }

        [Fact]
        public async Task EliminarQuitaLaFilaDeLaLista()
        {
            await navegador.Crear("401", "Dani", "33", "dani@example.com");
            await navegador.Crear("402", "Elio", "34", "elio@example.com");
            // Comando posts the row's position, not its id, so the position is looked up in the
            // current grid before the post.
            await navegador.Comando("Eliminar", "401");
            Assert.DoesNotContain(navegador.Filas(), f => f.StartsWith("401|"));
            Assert.Contains("402|Elio|34|elio@example.com", navegador.Filas());
        }

        [Fact]
        public async Task LosDatosNoValidosNoCambianNada()
        {
            await navegador.Crear("501", "Eva", "50", "eva@example.com");
            // A repeated id, an age that is not a number and an id that is not a number must each
            // leave the list as it was.
            await navegador.Crear("501", "Otra", "51", "otra@example.com");
            await navegador.Crear("502", "Fede", "cincuenta", "fede@example.com");
            await navegador.Crear("5x3", "Gala", "52", "gala@example.com");
            Assert.Contains("501|Eva|50|eva@example.com", navegador.Filas());
            Assert.DoesNotContain(navegador.Filas(), f => f.Contains("Otra") || f.Contains("Fede") || f.Contains("Gala"));

            await navegador.Comando("Editar", "501");
            // Enviar resends the email field with the value the page loaded, so only the age is
            // invalid here, and the row must stay unchanged.
            await navegador.Enviar(("txtNombreActualizar", "Eva Gil"), ("txtEdadActualizar", "mucho"), ("btnActualizar", "Actualizar"));
            Assert.Contains("501|Eva|50|eva@example.com", navegador.Filas());
        }
    }
}
