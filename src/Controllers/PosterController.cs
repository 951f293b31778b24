/*
 * Accepts a posted ad form from a signed-in user and saves uploaded files under ~/Files. The ad is
 * then stamped with the poster's user id, the current time and AddedOrNot = 0 and stored, so it
 * stays out of category listings until an admin sets the flag.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using EAD_Project_Bootstrap.Models;

namespace EAD_Project_Bootstrap.Controllers
{
    public class PosterController : Controller
    {
        private readonly IAdsRepository repo;
        public PosterController(IAdsRepository a)
        {
            repo = a;
        }

        [HttpPost]
        public ActionResult PostAdSubmit(Ad a, int id)
        {
            
            if (Session["UserNameSession"] == null)
            {
                return Redirect("~/Home/SignIn");
            }
            for(var i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                // GetFileName drops any client path, keeping only the bare name for the saved file
                // and the picture value.
                var fileName = Path.GetFileName(file.FileName);
                if (file.FileName != "")
                {
                    file.SaveAs(Server.MapPath("~/Files/" + fileName));
                }
                // Assigned for every file, even one with an empty name, so the last file in the
                // request decides picture.
                a.picture = fileName;
            }

            UserRepository r = new UserRepository();
            string userName = Session["UserNameSession"].ToString();
            a.UserId = r.getUserID(userName);
            a.Date = DateTime.Now;
            a.AddedOrNot = 0;
            repo.saveAdInDB(a);

            return View("../Home/Index");
        }
    }
}
