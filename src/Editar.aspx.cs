/*
 * Code-behind for the edit page, reached from Default.aspx with the user's id in the query string.
 * The first request looks the user up and fills the form. It keeps the id in a hidden field so the
 * update postback can read it without the query string. The update hands the form values to
 * ActualizarRegistro and then returns to the list.
 */
using System;
using System.Web.UI.WebControls;
using System.Data;

namespace PruebaTecnica
{
    public partial class Editar : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A missing "id" query value gives null, which BuscarRegistro sends as NULL and
                // matches no row.
                string idUsuario = Request.QueryString["id"];

                string conexion = ClassVariables.ConnectionString;

                using (ClassConectar conexionBaseDatos = new ClassConectar(conexion))
                {
                    DataTable registros = ClassFunciones.BuscarRegistro(conexionBaseDatos, idUsuario);

                    // Mostrar los datos en los controles correspondientes
                    foreach (DataRow row in registros.Rows)
                    {
                        // The id is taken from the found row, not from the query string, so an
                        // unknown id leaves the hidden field empty.
                        hfIDActualizar.Value = row["id"].ToString();
                        txtNombreActualizar.Text = row["nombre"].ToString();
                        txtEdadActualizar.Text = row["edad"].ToString();
                        txtEmailActualizar.Text = row["email"].ToString();
                    }
                }
            }
        }

        protected void btnActualizar_Click(object sender, EventArgs e)
        {
            string conexion = ClassVariables.ConnectionString;

            string id = hfIDActualizar.Value;
            string nombre = txtNombreActualizar.Text;
            string edad = txtEdadActualizar.Text;
            string email = txtEmailActualizar.Text;

            using (ClassConectar conexionBaseDatos = new ClassConectar(conexion))
            {
                ClassFunciones.ActualizarRegistro(conexionBaseDatos, id, nombre, edad, email);
            }

            // As in Crear, the redirect runs even when ActualizarRegistro skipped the update
            // because the age was not a whole number.
            LimpiarCampos();
            //Se refresca la pagina y carga la informacion
            Response.Redirect("Default.aspx");
        }

        protected void LimpiarCampos()
        {
            hfIDActualizar.Value = "";
            txtNombreActualizar.Text = "";
            txtEdadActualizar.Text = "";
            txtEmailActualizar.Text = "";
        }
    }
}
