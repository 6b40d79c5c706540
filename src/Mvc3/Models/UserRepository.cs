/*
 * Implements IUser over its own database context. Sign-up inserts and saves, the login and name
 * checks look users up, profile updates overwrite a whole row, and like counts are read per post.
 */
using System.Linq;
namespace Mvc3.Models
{
    public class UserRepository : IUser
    {
        Database1Entities6 db = new Database1Entities6();
        public void signup(User u)
        {
            db.Users.Add(u);
            db.SaveChanges();

        }
        public User checkUser(User u)
        {
            // All users are read into memory and copied with just Id, Name and Password; the first
            // case-sensitive match on both fields is returned, or null if none matches.
            var user = from users in db.Users.ToArray()
                       select new User()
                           {
                               Id = users.Id,
                               Name = users.Name,
                               Password = users.Password
                           };
            foreach (var use in user)
            {
                if (use.Name.Equals(u.Name) && use.Password.Equals(u.Password))
                {
                    return use;
                }
            }
            return null;
        }
        public User CheckName(User u)
        {

            return db.Users.FirstOrDefault(x => x.Name == u.Name);
        }



        public void updateCheck(User u)
        {
            // Attaching the entity as Modified writes every column from u to the row matched by
            // u.Id.
            db.Entry(u).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();
        }


        public int? getLikes(int Id)
        {
            var v = from x in db.Likes
                    where x.pid == Id
                    select x;

            // Starts at 0 so a post with no Like rows reports 0; otherwise the last row's count is
            // returned.
            int? count = 0;

            foreach (Like l in v)
            {
                count = l.count;

            }

            return count;

        }
    }

    public interface IUser
    {
        void signup(User u);

        User checkUser(User u);

        User CheckName(User u);

        void updateCheck(User u);

        int? getLikes(int i);

    }



}
