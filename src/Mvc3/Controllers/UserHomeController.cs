/*
 * Serves the signed-in user's home page and its AJAX calls: viewing and editing the profile, photo
 * upload, status posts, comments, likes and sign-out. Most writes go through the controller's own
 * database context, while like counts and whole-profile updates go through the injected IUser.
 * Actions that change a profile compare the session's user id with the target id first. Index
 * sends visitors with no user id in session back to the home page.
 */
using System;
using System.Linq;
using System.IO;
using Mvc3.Models;
using System.Web.Mvc;
using System.Web;

namespace Mvc3.Controllers
{
    
    public class UserHomeController : Controller
    {
        private IUser iu;
        Database1Entities6 db = new Database1Entities6();
        public UserHomeController(IUser i)
        {
            iu = i;  
        }  

       
        public ActionResult Index()
        {
            if (Session["userid"] == null) return RedirectToAction("Index", "Home");
            // The session value is parsed through its string form, and the view receives the plain
            // int user id as its model.
            int uid=int.Parse(Session["userid"].ToString());

            return View(uid);
        }

        public ActionResult ViewProfile(int id)
        {
            User u = db.Users.Find(id);
            return View(u);
        }

        public ActionResult Update(int id)
        {
            if (!Equals(Session["userid"], id)) return new HttpStatusCodeResult(403);
           User u = db.Users.Find(id);

           return View(u);
        }
        public ActionResult updateValidation(User u)
        {
            if (!Equals(Session["userid"], u.Id)) return new HttpStatusCodeResult(403);
           

            // updateCheck marks the posted User as wholly modified, so any column the form did not
            // post is written as null or its default.
            iu.updateCheck(u);
            ViewData["msg"] = "seccessfully Updated !";
            return RedirectToAction("Index", "UserHome",new {id=u.Id});

        }

        public ActionResult UpdatePhoto(int id)
        {
           if (!Equals(Session["userid"], id)) return new HttpStatusCodeResult(403);
           User u = db.Users.Find(id);
           // The invariant-culture format splits into month, day and a year-plus-time part whose
           // colons are then removed, giving a digits-only MMddyyyyHHmmss stamp that is put in
           // front of each saved file name.
           string[] date = DateTime.Now.ToString("MM/dd/yyyyHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture).Split('/');
           string stamp = date[0] + date[1];
           string[] time = date[2].Split(':');
           stamp = stamp + time[0] + time[1] + time[2];
           string path = Server.MapPath("~/Images/");
           for (int i = 0; i < Request.Files.Count; i++)
            {
                // Each file is checked in turn, so a bad extension on a later file returns 415
                // after earlier files are already on disk, and before dp is saved.
                if (Array.IndexOf(ProfileController.photoTypes, Path.GetExtension(Request.Files[i].FileName).ToLower()) < 0) return new HttpStatusCodeResult(415);
                // With several files, dp ends up pointing at the last one.
                u.dp = "/Images/" + stamp + Path.GetFileName(Request.Files[i].FileName);
                Request.Files[i].SaveAs(path + stamp + Path.GetFileName(Request.Files[i].FileName));
                
            }
           db.SaveChanges();
           return RedirectToAction("Update", "UserHome", new { id = u.Id });

        }
        public JsonResult Getcount(int Id)
        {
            // Returns the count from the last Like row for the post, or 0 when there is none.
            return Json(iu.getLikes(Id), JsonRequestBehavior.AllowGet);
        }
        public ActionResult addComment(int? Id)
        {
            int uid = int.Parse(Session["userid"].ToString());
            string name=Session["username"].ToString();
            Comment c = new Comment();
            c.pid = Id.Value;
            c.userName = name;
            c.commentText=Request["myarea"];
            db.Comments.Add(c);
            db.SaveChanges();
            return RedirectToAction("Index");
        }
        public ActionResult AddLike(int? Id)
        {
            int uid = int.Parse(Session["userid"].ToString());
            string name = Session["username"].ToString();
            var v = from x in db.Likes
                    where x.pid == Id
                    select x;
            Like like=null;
            // The loop leaves like holding the last row that matches the post, or null when none
            // matches; in that case a new row starting at 1 is added.
            foreach(Like l in v)
            {
                like = l;
            }
            
            if(like!=null)
            {
                like.count = like.count + 1;
                db.SaveChanges();
                return RedirectToAction("Index");
            }
            else
            {
                Like c = new Like();
                c.pid = Id.Value;
                c.count = 1; 
                db.Likes.Add(c);
                db.SaveChanges();
                return RedirectToAction("Index");
            }
              
        }

        public ActionResult UpdateStatus(int id)
        {
            if (!Equals(Session["userid"], id)) return new HttpStatusCodeResult(403);
            User u = db.Users.Find(id);
            Post p = new Post();
            p.uid = u.Id;
            p.text = Request["status"]; 
            db.Posts.Add(p);
            if (db.SaveChanges() > 0)
            {
                return RedirectToAction("Index", "UserHome");
            }
            else return RedirectToAction("Index", "UserHome");
        }
        
        public JsonResult updateLike(int id)
        {
           
                Like l = db.Likes.Find(id);
                // Find uses the Like's own key, not a post id; a null count stays null because
                // lifted addition gives null.
                l.count = l.count + 1;
                db.SaveChanges();

            return Json(l.count,JsonRequestBehavior.AllowGet);


        }
        public JsonResult getStatuses(int id)
        {

            var data = db.Posts.ToList();
            var post = new System.Collections.Generic.List<Post>();
            foreach (Post a in data)
            {
                if (a.uid == id)
                {
                    // The fresh copies carry only Id, text and uid, so the JSON holds empty
                    // Comments and Likes sets and a null User.
                    Post p = new Post();
                    p.Id = a.Id;
                    p.text = a.text;
                    p.uid = a.uid;
                    post.Add(p);
                }

            }
            return Json(post , JsonRequestBehavior.AllowGet);
        }
        public ActionResult signOut()
        {
            Session.Abandon();
            return RedirectToAction("Index", "Home");
        }     

     
      
    }
    }
