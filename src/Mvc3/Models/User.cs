/*
 * Entity for a user account; dp holds the web path of the profile photo under /Images/, and dob is
 * stored as text.
 */
namespace Mvc3.Models
{
    using System;
    
    public partial class User
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string phoneNo { get; set; }
        public string gender { get; set; }
        public string dob { get; set; }
        public string education { get; set; }
        public string dp { get; set; }
    }
}
