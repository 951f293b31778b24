/*
 * Serves the admin pages and the ad-posting form. Admin actions first check through
 * isAdminSignedIn that the session user name belongs to an "Admin" account, and otherwise redirect
 * to sign-in. They then list, delete or set the AddedOrNot flag of ads through the injected
 * repository. GetCities answers a JSON lookup of a state's city names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using EAD_Project_Bootstrap.Models;

namespace EAD_Project_Bootstrap.Controllers
{
    public class AdminController : Controller
    {
        private readonly IAdsRepository repo;
        public AdminController(IAdsRepository r)
        {
            repo = r;
        }
        /// <summary>
        /// True only when a user name is in session and UserRepository reports that account's type
        /// as exactly "Admin"; the null check runs first, so ToString is never called on a missing
        /// session value.
        /// </summary>
        private bool isAdminSignedIn()
        {
            return Session["UserNameSession"] != null && new UserRepository().getAccountType(Session["UserNameSession"].ToString()) == "Admin";
        }
        public ActionResult AdminIndex()
        {
            
            if (!isAdminSignedIn())
            {
                return Redirect("~/Home/SignIn");
            }
            // Stores the row count of SignedInUsers in session as text, then lists every ad,
            // whether or not its AddedOrNot flag is set.
            Session["traffic"] = repo.getTraffic().ToString();

            return View(repo.getAllAds());
        }
        public ActionResult deleteAd(int id)
        {
            
            if (!isAdminSignedIn())
            {
                return Redirect("~/Home/SignIn");
            }
            repo.removeAdsOnBasisofAdID(id);

            return RedirectToAction("AdminIndex");
        }
        public ActionResult Logout()
        {
            Session["UserNameSession"] = null;
            return RedirectToAction("../Home/Index");
        }
        public ActionResult AddAd(int id)
        {
            if (!isAdminSignedIn())
            {
                return Redirect("~/Home/SignIn");
            }
            // Sets the ad's AddedOrNot to 1, the flag the category listings filter on; an unknown
            // id makes the repository's First call throw.
            repo.checkAddedOrNotOptionOfAdOnBasisOfAdId(id);

            return RedirectToAction("AdminIndex");
        }
        public JsonResult GetCities(int stateID)
        {
            
            SellingPointDBEntities1 db = new SellingPointDBEntities1();

            // Find returns null for an unknown stateID, so reading Cities then throws.
            List<City> cities = db.States.Find(stateID).Cities.ToList();

            List<string> cities_list = new List<string>();

            int length = cities.Count;
            length++;
            // The first entry is the city count plus one, and the names follow it; e.g. three
            // cities give ["4", name1, name2, name3].
            cities_list.Add(length.ToString());

            for(int i = 0; i < cities.Count; i++)
            {
                cities_list.Add(cities[i].CityName);
            }

            return Json(cities_list, JsonRequestBehavior.AllowGet);
        }

        public ActionResult PostAd(int id)
        {
            if (id == 0)
            {
                // Set before the sign-in check, so the flag stays in session even when the caller
                // is redirected to sign in.
                Session["PostButtonOnHomeClicked"] = "yes";
            }
            // Only a signed-in user is required here, not an admin.
            if (Session["UserNameSession"] == null)
            {
                return Redirect("~/Home/SignIn");
            }
            else
            {
                ViewBag.id = id;
                return View();
            }
        }
    }
}
