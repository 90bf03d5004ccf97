/*
 * Registers the site's routes in the shared route table when the application starts.
 */
using System;
using System.Web;
using System.Web.Routing;

namespace PruebaTecnica
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
