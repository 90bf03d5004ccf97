/*
 * Code-behind for the site's main master page, whose load handler does nothing.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using Microsoft.AspNet.FriendlyUrls;

namespace PruebaTecnica
{
    public partial class SiteMaster : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
