/*
 * Builds the link that toggles between the mobile and desktop views offered by friendly URLs, and
 * hides the control when the switch route is not registered.
 */
using System;
using System.Web.Routing;
using Microsoft.AspNet.FriendlyUrls.Resolvers;

namespace PruebaTecnica
{
    public partial class ViewSwitcher : System.Web.UI.UserControl
    {
        protected string CurrentView { get; private set; }
        protected string AlternateView { get; private set; }
        protected string SwitchUrl { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            bool isMobile = WebFormsFriendlyUrlResolver.IsMobileView(new System.Web.HttpContextWrapper(this.Context));
            // The two views are always opposites, so the link targets whichever view is not
            // current.
            CurrentView = isMobile ? "Mobile" : "Desktop";
            AlternateView = isMobile ? "Desktop" : "Mobile";

            string switchUrlRouteName = "AspNet.FriendlyUrls.SwitchView";
            RouteBase switchUrlRoute = RouteTable.Routes[switchUrlRouteName];
            if (switchUrlRoute == null)
            {
                // Cannot switch views without the switch view route.
                this.Visible = false;
                return;
            }
            
            // The setCookie route value asks the switch route to store the chosen view. The
            // ReturnUrl appended below brings the user back to the current page.
            string switchUrl = GetRouteUrl(switchUrlRouteName, new { view = AlternateView, setCookie = true });

            // Append the return URL to the switching URL.
            switchUrl += "?ReturnUrl=" + System.Web.HttpUtility.UrlEncode(Request.RawUrl);

            SwitchUrl = switchUrl;
        }
    }
}
