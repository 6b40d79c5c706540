/*
 * Sets the application up once, when it starts, by registering global filters, the Web API
 * configuration and the MVC routes in turn.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace Mvc3
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            WebApiConfig.Register(GlobalConfiguration.Configuration);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
