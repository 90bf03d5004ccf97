/*
 * Code-behind for the page that adds a user. On click, it hands the four text box values unchecked
 * to InsertarRegistro over a connection that is disposed right after, then returns to
 * Default.aspx.
 */
using System;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace PruebaTecnica
{
    public partial class Crear : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnCrear_Click(object sender, EventArgs e)
        {
            string conexion = ClassVariables.ConnectionString;
            string id = txtIdCrear.Text;
            string nombre = txtNombreCrear.Text;
            string edad = txtEdadCrear.Text;
            string email = txtEmailCrear.Text;

            using (ClassConectar conexionBaseDatos = new ClassConectar(conexion))
            {
                ClassFunciones.InsertarRegistro(conexionBaseDatos, id, nombre, edad, email);
            }

            // The redirect runs whether or not the insert happened, because InsertarRegistro gives
            // no result to test.
            LimpiarCampos();
            //Se refresca la pagina y carga la informacion
            Response.Redirect("Default.aspx");
        }

        protected void LimpiarCampos()
        {
            txtIdCrear.Text = "";
            txtNombreCrear.Text = "";
            txtEdadCrear.Text = "";
            txtEmailCrear.Text = "";
        }
    }
}
