/*
 * A named top node whose children are Child trees, exposed for querying the same way Child exposes
 * its own.
 */
using System.Collections.Generic;
using System.Linq;
namespace MVC3.Models
{
    public class Parent
    {
        public string Name { get { return name; } set { name = value; } }
        public IQueryable<Child> Children { get { return children.AsQueryable(); } }
        public Parent(string name, List<Child> children)
        {
            // Null becomes an empty list; a given list is stored as is, not copied, so the
            // caller's later changes show through Children.
            this.children = children == null ? new List<Child>() : children;
            Name = name;
        }

        public Parent(string name)
        {
            Name = name;
            children = new List<Child>();
        }
        private string name;
        private IEnumerable<Child> children;
    }
}
