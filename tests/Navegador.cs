using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace PruebaTecnica.Tests
{
    /// <summary>Drives the site started by run.sh as a browser does: cookies, redirects and postbacks.</summary>
    public class Navegador
    {
        public const string Sitio = "http://127.0.0.1:8080";
        readonly HttpClient cliente = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        /// <summary>The page at the end of the last request, after its redirects.</summary>
        public string Pagina { get; private set; }
        public string Url { get; private set; }

        public void Agente(string agente)
        {
            cliente.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", agente);
        }

        public async Task<string> Abrir(string ruta)
        {
            return await Leer(await cliente.GetAsync(Sitio + ruta));
        }

        /// <summary>Posts the current page's form back as a browser does, its hidden fields and text boxes
        /// with the given controls set, named by ID inside MainContent (by full name when they start with "__").</summary>
        public async Task<string> Enviar(params (string control, string valor)[] campos)
        {
            var datos = Regex.Matches(Pagina, "<input type=\"(hidden|text)\"[^>]*>").Select(m => m.Value)
                .ToDictionary(i => Atributo(i, "name"), i => Atributo(i, "value"));
            foreach (var (control, valor) in campos)
                datos[control.StartsWith("__") ? control : "ctl00$MainContent$" + control] = valor;
            string accion = WebUtility.HtmlDecode(Regex.Match(Pagina, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return await Leer(await cliente.PostAsync(new System.Uri(new System.Uri(Url), accion), new FormUrlEncodedContent(datos)));
        }

        /// <summary>Posts a command of the grid's row that shows the given id.</summary>
        public Task<string> Comando(string comando, string id)
        {
            int fila = Filas().FindIndex(f => f.StartsWith(id + "|"));
            Assert.True(fila >= 0, "no row with id " + id);
            return Enviar(("__EVENTTARGET", "ctl00$MainContent$gvRegistros"), ("__EVENTARGUMENT", comando + "$" + fila));
        }

        /// <summary>The grid's rows as "id|nombre|edad|email".</summary>
        public List<string> Filas()
        {
            return Regex.Matches(Pagina, "<tr>\\s*<td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td>")
                .Select(m => string.Join("|", m.Groups.Values.Skip(1).Select(g => WebUtility.HtmlDecode(g.Value)))).ToList();
        }

        /// <summary>The value of a text box or hidden field, by ID inside MainContent.</summary>
        public string Valor(string control)
        {
            var campo = Regex.Match(Pagina, "<input [^>]*name=\"ctl00\\$MainContent\\$" + control + "\"[^>]*>");
            Assert.True(campo.Success, "no field " + control);
            return Atributo(campo.Value, "value");
        }

        public async Task Crear(string id, string nombre, string edad, string email)
        {
            await Abrir("/Crear");
            await Enviar(("txtIdCrear", id), ("txtNombreCrear", nombre), ("txtEdadCrear", edad), ("txtEmailCrear", email), ("btnCrear", "Crear"));
        }

        static string Atributo(string etiqueta, string nombre)
        {
            return WebUtility.HtmlDecode(Regex.Match(etiqueta, " " + nombre + "=\"([^\"]*)\"").Groups[1].Value);
        }

        async Task<string> Leer(HttpResponseMessage respuesta)
        {
            Pagina = await respuesta.Content.ReadAsStringAsync();
            Url = respuesta.RequestMessage.RequestUri.ToString();
            Assert.True(respuesta.IsSuccessStatusCode, Url + ": " + respuesta.StatusCode + "\n" + Pagina);
            return Pagina;
        }
    }
}
