/*
 * Code-behind for the mobile master page, with an empty load handler.
 */
using System;
using System.Web.UI;
using Microsoft.AspNet.FriendlyUrls;

namespace PruebaTecnica
{
    public partial class Site_Mobile : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
