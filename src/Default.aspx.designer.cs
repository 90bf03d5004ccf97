namespace PruebaTecnica
{
    public partial class _Default
    {
        protected global::System.Web.UI.WebControls.GridView gvRegistros;
        protected global::System.Web.UI.WebControls.Label lblIdBuscador;
        protected global::System.Web.UI.WebControls.TextBox txtIdBuscador;
        protected global::System.Web.UI.WebControls.Button btnBuscar;
        protected global::System.Web.UI.WebControls.Label lblNombreBuscador;
        protected global::System.Web.UI.WebControls.TextBox txtNombreBuscador;
        protected global::System.Web.UI.WebControls.Label lblEdadBuscador;
        protected global::System.Web.UI.WebControls.TextBox txtEdadBuscador;
        protected global::System.Web.UI.WebControls.Label lblEmailBuscador;
        protected global::System.Web.UI.WebControls.TextBox txtEmailBuscador;
    }
}
