/*
 * Checks the routing: an extensionless URL reaches its .aspx page, the SwitchView link moves
 * between the desktop and mobile masters and a cookie keeps the choice, and a phone's user agent
 * gets the mobile view without a cookie.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace PruebaTecnica.Tests
{
    public class SitioTests
    {
        [Fact]
        public async Task UnaUrlSinExtensionSirveSuPagina()
        {
            var navegador = new Navegador();
            string pagina = await navegador.Abrir("/Crear");
            Assert.Contains("ctl00$MainContent$txtIdCrear", pagina);
            Assert.Contains("ctl00$MainContent$btnCrear", pagina);
        }

        [Fact]
        public async Task ElEnlaceDeVistaCambiaElMaestroEnAmbosSentidosYSeRecuerda()
        {
            var navegador = new Navegador();
            Assert.Contains("Vista Desktop", await navegador.Abrir("/Crear"));
            Assert.DoesNotContain("form1", navegador.Pagina);

            await SeguirCambioDeVista(navegador);
            // The switch handler redirects to ReturnUrl, so the request ends back on /Crear.
            Assert.EndsWith("/Crear", navegador.Url);
            Assert.Contains("Vista Mobile", navegador.Pagina);
            // Site.Mobile.Master's form is form1; the choice stays in a cookie on later requests.
            Assert.Contains("form1", navegador.Pagina);
            Assert.Contains("form1", await navegador.Abrir("/Crear.aspx"));

            // A second switch writes the other view into the cookie, so the link works in both
            // directions.
            await SeguirCambioDeVista(navegador);
            Assert.Contains("Vista Desktop", navegador.Pagina);
            Assert.DoesNotContain("form1", navegador.Pagina);
        }

        [Fact]
        public async Task UnTelefonoVeLaVistaMovil()
        {
            var navegador = new Navegador();
            // No view cookie is set yet, so IsMobileView falls back to the browser's
            // IsMobileDevice for this iPhone agent.
            navegador.Agente("Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) AppleWebKit/605.1.15 (KHTML, like Gecko) Mobile/15E148");
            Assert.Contains("Vista Mobile", await navegador.Abrir("/Crear"));
        }

        static Task<string> SeguirCambioDeVista(Navegador navegador)
        {
            string enlace = Regex.Match(navegador.Pagina, "<a href=\"(/SwitchView/[^\"]*)\"").Groups[1].Value;
            // The link must carry exactly one query, a non-empty ReturnUrl, which the switch
            // handler redirects to.
            Assert.Matches("^/SwitchView/[^?]*\\?ReturnUrl=[^?]+$", enlace);
            // The href is HTML-encoded in the page, so it is decoded before the request.
            return navegador.Abrir(System.Net.WebUtility.HtmlDecode(enlace));
        }
    }
}
