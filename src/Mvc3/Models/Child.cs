/*
 * A tree node with a name and nested child nodes of the same type; Children exposes the stored
 * list for querying.
 */
using System.Collections.Generic;
using System.Linq;
namespace MVC3.Models
{
    public class Child
    {
        public string ChildName { get; set; }
        public IQueryable<Child> Children { get { return children.AsQueryable(); } }
        public Child(string name)
        {
            ChildName = name;
            children = new List<Child>();
        }
        public Child(string name, List<Child> children)
        {
            // A null list is swapped for an empty one, so Children never has a null source.
            this.children = children == null ? new List<Child>() : children;
            ChildName = name;
        }
        private IEnumerable<Child> children;
    }
}
