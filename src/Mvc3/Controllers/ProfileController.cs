/*
 * Shows a profile and lets its owner change the photo or the account fields, writing through the
 * controller's own database context. Each post action first compares the session's user id with
 * the id in the request.
 */
using System;
using System.Web.Mvc;
using Mvc3.Models;
using System.IO;
using System.Web;


namespace Mvc3.Controllers
{
    public class ProfileController : Controller
    {
        // GET: /Profile/
        Database1Entities6 db = new Database1Entities6();
        public static readonly string[] photoTypes = { ".png", ".jpg", ".jpeg", ".gif" };
     
        public ActionResult Index(User u)
        {
            return View(u);
        }
        [HttpPost]
        public ActionResult UpdatePhoto(int id)
        {
            // Equals compares the boxed int in session with id, so an empty session or another
            // user's id gives 403.
            if (!Equals(Session["userid"], id)) return new HttpStatusCodeResult(403);
            User u1 = db.Users.Find(id);
            HttpPostedFileBase file = Request.Files["image"];
            string fileName = Path.GetFileName(file.FileName);
            // Only the four listed extensions pass, compared in lower case, so PHOTO.JPG is
            // accepted and anything else gets 415.
            if (Array.IndexOf(photoTypes, Path.GetExtension(fileName).ToLower()) < 0) return new HttpStatusCodeResult(415);
            string path = Server.MapPath("~/Images/" + fileName);
            
            file.SaveAs(path);
            u1.dp = "/Images/" + fileName;
            db.SaveChanges();
            return RedirectToAction("Index","Profile", new { id = u1.Id});
            
        }
        [HttpPost]
        public ActionResult updateValidation(int id)
        {
            if (!Equals(Session["userid"], id)) return new HttpStatusCodeResult(403);
            User u = db.Users.Find(id);
            u.Name = Request["Name"];
            u.Password = Request["Password"];
            u.Email = Request["Email"];
            // A missing phoneNo field is stored as an empty string, not null.
            u.phoneNo = Request["phoneNo"] ?? "";
            u.gender = Request["gender"];
            u.dob = Request["dob"];
            u.education = Request["education"];
            // SaveChanges returns 0 when every submitted value equals the stored one, which sends
            // the user back to the Update form.
            if(db.SaveChanges()>0)
            {
                return RedirectToAction("Index", "UserHome", new { id = u.Id });
            }
            else
            {
                return RedirectToAction("Update", "UserHome",new { id = u.Id });
            }
            
        }

       
    }
}
