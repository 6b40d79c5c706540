/*
 * Entity for a status post written by the user whose Id is in uid, together with its comments and
 * likes.
 */
namespace Mvc3.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class Post
    {
        /// <summary>
        /// Both collections start empty, so a new Post never holds null sets.
        /// </summary>
        public Post()
        {
            this.Comments = new HashSet<Comment>();
            this.Likes = new HashSet<Like>();
        }
    
        public int Id { get; set; }
        public int uid { get; set; }
        public string text { get; set; }
        public Nullable<int> noOfLikes { get; set; }
        public Nullable<int> noOfComments { get; set; }
    
        public virtual ICollection<Comment> Comments { get; set; }
        public virtual ICollection<Like> Likes { get; set; }
        public virtual User User { get; set; }
    }
}
