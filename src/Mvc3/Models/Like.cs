/*
 * Entity for a post's like tally; pid is the post's Id and count holds the running total.
 */
namespace Mvc3.Models
{
    using System;
    
    public partial class Like
    {
        public int Id { get; set; }
        public int pid { get; set; }
        public string userName { get; set; }
        public Nullable<int> count { get; set; }
    
        public virtual Post Post { get; set; }
    }
}
