/*
 * Code-behind for the main page, which lists every user in a grid and lets a row be edited,
 * deleted or looked up by id. Each action opens its own ClassConectar in a using block and calls
 * one ClassFunciones method. The grid is filled on the first request and again after a delete.
 * Editing moves to Editar.aspx with the id in the query string.
 */
using System;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace PruebaTecnica
{
    public partial class _Default : System.Web.UI.Page
    {
        private string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                CargarRegistros();
            }
        }

        //Se consulta y carga los registros
        protected void CargarRegistros()
        {
            string conexion = ClassVariables.ConnectionString;

            using (ClassConectar conexionBaseDatos = new ClassConectar(conexion))
            {
                DataTable registros = ClassFunciones.ConsultarRegistros(conexionBaseDatos);

                gvRegistros.DataSource = registros;
                gvRegistros.DataBind();
            }
        }

        protected void gvRegistros_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Editar")
            {
                int rowIndex = Convert.ToInt32(e.CommandArgument);
                // CommandArgument is converted to the row's index in the grid, and that row's
                // first cell is read as its id.
                GridViewRow row = gvRegistros.Rows[rowIndex];
                string id = row.Cells[0].Text;

                // The id is URL-encoded so it travels intact as a query value, and Editar.aspx
                // reads it back from "id".
                string url = "Editar.aspx?id=" + Server.UrlEncode(id);
                Response.Redirect(url);
            }
            else if (e.CommandName == "Eliminar")
            {
                int rowIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = gvRegistros.Rows[rowIndex];
                string id = row.Cells[0].Text;

                string conexion = ClassVariables.ConnectionString;

                using (ClassConectar conexionBaseDatos = new ClassConectar(conexion))
                {
                    ClassFunciones.EliminarRegistro(conexionBaseDatos, id);
                }

                // The grid is rebound after the delete, because Page_Load only loads records on
                // the first request, not on this postback.
                CargarRegistros();
            }
        }

        protected void btnBuscar_Click(object sender, EventArgs e)
        {
            string id = txtIdBuscador.Text;

            string conexion = ClassVariables.ConnectionString;

            using (ClassConectar conexionBaseDatos = new ClassConectar(conexion))
            {
                DataTable registros = ClassFunciones.BuscarRegistro(conexionBaseDatos, id);

                // The fields are cleared first, so an id that is not found leaves them empty.
                txtNombreBuscador.Text = txtEdadBuscador.Text = txtEmailBuscador.Text = "";
                // If several rows match, each one overwrites the fields and the last row's values
                // remain.
                foreach (DataRow row in registros.Rows)
                {
                    txtNombreBuscador.Text = row["nombre"].ToString();
                    txtEdadBuscador.Text = row["edad"].ToString();
                    txtEmailBuscador.Text = row["email"].ToString();
                }
            }
        }
    }
}
