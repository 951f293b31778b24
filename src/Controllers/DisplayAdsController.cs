/*
 * Lists approved ads of one category per action, optionally filtered by a title search. A null
 * searchKey goes through the one-argument call, whose default empty key returns all approved ads
 * of that category. Any other key goes through the two-argument call, which keeps only titles
 * containing it. The repository's own null branch is therefore never reached from here.
 */
using EAD_Project_Bootstrap.Models;
using System.Web;
using System.Web.Mvc;

namespace EAD_Project_Bootstrap.Controllers
{
    public class DisplayAdsController : Controller
    {
        /// <summary>
        /// Repository supplied through the constructor; no action here queries the database
        /// directly.
        /// </summary>
        private readonly IAdsRepository adsRepo;

        public DisplayAdsController(IAdsRepository r)
        {
            adsRepo = r;
        }
        // GET: DisplayAds
        public ActionResult Books(string searchKey)
        {
            // A null key must not be passed on, since the repository returns null rather than a
            // list for it.
            if (searchKey == null)
            {
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("Books"));
            }
            else
            {
                // The search is combined with the category and AddedOrNot == 1 checks, so
                // unapproved ads stay hidden even when their titles match.
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("Books", searchKey));
            }
        }
        public ActionResult Mobile(string searchKey)
        {
            if (searchKey == null)
            {
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("Mobile"));
            }
            else
            {
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("Mobile", searchKey));
            }

        }

        public ActionResult Laptop(string searchKey)
        {
            if (searchKey == null)
            {
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("Laptop"));
            }
            else
            {
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("Laptop", searchKey));
            }
        }

        public ActionResult House(string searchKey)
        {
            if (searchKey == null)
            {
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("House"));
            }
            else
            {
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("House", searchKey));
            }
        }
        public ActionResult Car(string searchKey)
        {
            if (searchKey == null)
            {
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("Car"));
            }
            else
            {
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("Car", searchKey));
            }
        }
        public ActionResult MotorBike(string searchKey)
        {
            if (searchKey == null)
            {
                // The stored category text has a space, "Motor Bike", unlike the action name.
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("Motor Bike"));
            }
            else
            {
                return View(adsRepo.getAdsFromDbOnBasisOfCategory("Motor Bike", searchKey));
            }
        }
    }
}
