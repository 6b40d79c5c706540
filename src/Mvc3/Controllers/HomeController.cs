/*
 * Handles sign-up, login and the user-name lookup for the home pages. Storage goes through the
 * injected IUser, and the signed-in user's name and id are kept in session state, which the other
 * controllers check.
 */
using System;
using System.Web.Mvc;
using System.Web;
using Mvc3.Models;

namespace Mvc3.Controllers
{
    public class HomeController : Controller
    {
        private IUser iu;
        Database1Entities6 db = new Database1Entities6();
        public HomeController(IUser i) 
        {
            iu = i; 
        }  

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Signup()
        {
            return View();
        }
        [HttpPost]
        public ActionResult signupVerification(User user)
        {
            iu.signup(user);
            Session["username"] = user.Name;
            Session["userid"] = user.Id;
            // The user's properties become route values, and with Password removed they travel to
            // Profile.Index as query string fields that bind back into a User.
            var values = new System.Web.Routing.RouteValueDictionary(user);
            values.Remove("Password");
            return RedirectToAction("Index", "Profile", values);
        }
        [HttpPost]
        public ActionResult validateUser(User u)
        {
            User user=iu.checkUser(u);
            if (user != null)
            {
               
                Session["username"] = user.Name;
                Session["userid"] = user.Id;
                return RedirectToAction("Index","UserHome", new { id = user.Id});

            }
            else
            {
                return RedirectToAction("Index", "Home");
            }
        }


        public JsonResult CheckUserName(User u)
        {
            
            
                User us = iu.CheckName(u);
                // Returns null when the name is free, otherwise only Id and Name.
                return Json(us == null ? null : new { us.Id, us.Name }, JsonRequestBehavior.AllowGet);
            
        }

        }
    
    }
