/*
 * Serves the home page and the sign-in form, and handles the posted sign-in. It checks the
 * credentials with UserRepository and stores the user name in the session. It then records one
 * sign-in row and redirects: admins go to the admin index, sessions flagged as coming from the
 * home page's post-ad button go to the ad form, and everyone else goes to Index.
 */
using System;
using System.Web;
using System.Web.Mvc;
using EAD_Project_Bootstrap.Models;

namespace EAD_Project_Bootstrap.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult SignIn()
        {
            return View();
        }
        [HttpPost]
        public ActionResult SignIn(string userName, string password)
        {
            UserRepository r = new UserRepository();
            if (!r.isValidUser(userName, password))
            {
                // A failed check re-renders the same form with this message instead of
                // redirecting, and writes nothing to the session or the database.
                ViewBag.message = "Wrong user name or password";
                return View();
            }
            Session["UserNameSession"] = userName;

            SellingPointDBEntities1 db = new SellingPointDBEntities1();
            // Each successful sign-in adds one SignedInUsers row, so repeated sign-ins by the same
            // user add one row each.
            db.SignedInUsers.Add(new SignedInUser { UserId = r.getUserID(userName), DateOrTime = DateTime.Now });
            db.SaveChanges();

            if (r.getAccountType(userName) == "Admin")
            {
                return RedirectToAction("../Admin/AdminIndex");
            }
            else if ((string)Session["PostButtonOnHomeClicked"] == "yes")
            {
                return Redirect("~/Admin/PostAd/0");
            }
            return RedirectToAction("Index");
        }
    }
}
