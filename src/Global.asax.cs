/*
 * Configures ASP.NET MVC routing at application start: areas register first, then one default
 * route maps URLs to controller, action and optional id.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Data.Linq;

namespace testBooksDb
{
    public partial class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            RegisterRoutes(RouteTable.Routes);
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // A bare "/" resolves to Book/Index, and "/Book/Details/5" selects the Details action
            // with id 5.
            routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Book", action = "Index", id = UrlParameter.Optional });
        }
    }
}
