namespace PruebaTecnica
{
    public partial class Crear
    {
        protected global::System.Web.UI.WebControls.Label lblIdCrear;
        protected global::System.Web.UI.WebControls.TextBox txtIdCrear;
        protected global::System.Web.UI.WebControls.Label lblNombreCrear;
        protected global::System.Web.UI.WebControls.TextBox txtNombreCrear;
        protected global::System.Web.UI.WebControls.Label lblEdadCrear;
        protected global::System.Web.UI.WebControls.TextBox txtEdadCrear;
        protected global::System.Web.UI.WebControls.Label lblEmailCrear;
        protected global::System.Web.UI.WebControls.TextBox txtEmailCrear;
        protected global::System.Web.UI.WebControls.Button btnCrear;
    }
}
