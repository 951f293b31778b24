/*
 * At startup, registers the single {controller}/{action}/{id} route, which defaults to Home/Index
 * with an optional id. It also installs a dependency resolver that builds each controller with an
 * AdsRepository.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using EAD_Project_Bootstrap.Models;

namespace EAD_Project_Bootstrap
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );

            // the controllers take their IAdsRepository in their constructor
            DependencyResolver.SetResolver(
                t => t.GetConstructor(new[] { typeof(IAdsRepository) }) == null ? null : Activator.CreateInstance(t, new AdsRepository()),
                t => Enumerable.Empty<object>());
        }
    }
}
