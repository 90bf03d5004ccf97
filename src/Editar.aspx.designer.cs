namespace PruebaTecnica
{
    public partial class Editar
    {
        protected global::System.Web.UI.WebControls.HiddenField hfIDActualizar;
        protected global::System.Web.UI.WebControls.Label lblNombreActualizar;
        protected global::System.Web.UI.WebControls.TextBox txtNombreActualizar;
        protected global::System.Web.UI.WebControls.Label lblEdadActualizar;
        protected global::System.Web.UI.WebControls.TextBox txtEdadActualizar;
        protected global::System.Web.UI.WebControls.Label lblEmailActualizar;
        protected global::System.Web.UI.WebControls.TextBox txtEmailActualizar;
        protected global::System.Web.UI.WebControls.Button btnActualizar;
    }
}
