// Stand-in for the package Microsoft.AspNet.FriendlyUrls, which no registry here serves. It is
// compiled into the site and holds only the members that the site calls: extensionless URLs for
// the pages, the "AspNet.FriendlyUrls.SwitchView" route and the desktop/mobile view.
using System;
using System.Web;
using System.Web.Compilation;
using System.Web.Hosting;
using System.Web.Routing;
using System.Web.UI;
using Microsoft.AspNet.FriendlyUrls.Resolvers;

namespace Microsoft.AspNet.FriendlyUrls
{
    public enum RedirectMode { Off }

    public class FriendlyUrlSettings
    {
        public RedirectMode AutoRedirectMode { get; set; }
    }

    public static class FriendlyUrlExtensions
    {
        public static void EnableFriendlyUrls(this RouteCollection routes, FriendlyUrlSettings settings)
        {
            routes.Add(WebFormsFriendlyUrlResolver.SwitchViewRouteName,
                new Route("SwitchView/{view}/{setCookie}", new SwitchViewHandler()));
            // "X" and "X.aspx" are both served by the page X.aspx, so both get the mobile view.
            routes.RouteExistingFiles = true;
            var pages = new PageRouteHandler();
            routes.Add(new Route("{page}", new RouteValueDictionary { { "page", "Default" } },
                new RouteValueDictionary { { "page", pages } }, pages));
        }
    }

    class PageRouteHandler : IRouteHandler, IRouteConstraint
    {
        static string PagePath(RouteValueDictionary values)
        {
            string page = (string)values["page"];
            return "~/" + (page.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase) ? page : page + ".aspx");
        }

        public bool Match(HttpContextBase context, Route route, string name, RouteValueDictionary values, RouteDirection direction)
        {
            return HostingEnvironment.VirtualPathProvider.FileExists(PagePath(values));
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            var page = (Page)BuildManager.CreateInstanceFromVirtualPath(PagePath(requestContext.RouteData.Values), typeof(Page));
            page.PreInit += delegate
            {
                // The mobile view lays the page out with X.Mobile.Master in place of X.Master.
                if (page.MasterPageFile == null || !WebFormsFriendlyUrlResolver.IsMobileView(requestContext.HttpContext))
                    return;
                string mobileMaster = page.MasterPageFile.Replace(".Master", ".Mobile.Master");
                if (HostingEnvironment.VirtualPathProvider.FileExists(mobileMaster))
                    page.MasterPageFile = mobileMaster;
            };
            return page;
        }
    }

    class SwitchViewHandler : IRouteHandler, IHttpHandler
    {
        RouteData routeData;

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return new SwitchViewHandler { routeData = requestContext.RouteData };
        }

        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            if (Convert.ToBoolean(routeData.Values["setCookie"]))
                context.Response.Cookies.Add(new HttpCookie(WebFormsFriendlyUrlResolver.ViewCookieName, (string)routeData.Values["view"]));
            context.Response.Redirect(context.Request.QueryString["ReturnUrl"] ?? "~/");
        }
    }
}

namespace Microsoft.AspNet.FriendlyUrls.Resolvers
{
    public class WebFormsFriendlyUrlResolver
    {
        internal const string SwitchViewRouteName = "AspNet.FriendlyUrls.SwitchView";
        internal const string ViewCookieName = "AspNet.FriendlyUrls.View";

        /// <summary>The view chosen through the switch route, else what the browser is.</summary>
        public static bool IsMobileView(HttpContextBase httpContext)
        {
            HttpCookie cookie = httpContext.Request.Cookies[ViewCookieName];
            return cookie != null ? cookie.Value == "Mobile" : httpContext.Request.Browser.IsMobileDevice;
        }
    }
}
