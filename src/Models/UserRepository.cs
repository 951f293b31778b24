/*
 * Handles sign-in checks, account lookups and client sign-up on one VELRANEX_DBEntities context
 * per instance. Sign-up depends on call order on the same instance: insertNewClient saves the
 * client and keeps its phone in ph, then insertNewUser looks up a client by that phone and links
 * the new user to it. IAccountRepository and IAdminRepository are declared here too, but
 * UserRepository implements only IUserRepository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.SqlClient;

namespace EAD_Project_Bootstrap.Models
{
    public interface IUserRepository
    {
        bool isValidUser(String username, String password);

        int getUserID(string name);

        string getAccountType(string name);

        void insertNewClient(Client u);

        void insertNewUser(User u);

        bool checkUserNameAlreadyExistsInDbOrNot(User u);
    }

    public interface IAccountRepository
    {

        bool checkUserNameAlreadyExistsInDbOrNot(User u);

        List<User> getAccountsFromDb();

        List<User> getAccountsDetails(int id);

        void removeAccountsOnBasisofAccountID(int id);

        void updateAccount(User u);

        void ActivateAccount(int id);

    }

    public interface IAdminRepository
    {
        void insertNewAdmin(User u);

        bool checkUserNameAlreadyExistsInDbOrNot(User u);

        List<User> getAdminsFromDb();

        List<User> getAdminsDetails(int id);

        void removeAdminsOnBasisofAdminID(int id);

        void updateAdmin(User u);

        void ActivateAdmin(int id);

    }

    public class UserRepository : IUserRepository
    {

        VELRANEX_DBEntities db = new VELRANEX_DBEntities();
        /// <summary>
        /// Phone of the last client inserted by this instance; it is null until insertNewClient
        /// runs, and insertNewUser reads it.
        /// </summary>
        string ph;


        /// <summary>
        /// Looks the user up by name only, then compares the stored password text directly with the
        /// given one; an unknown name gives false.
        /// </summary>
        public bool isValidUser(String username, String password)
        {
            var c = (from x in db.Users where x.Username == username select x).FirstOrDefault();
            if (c != null && c.Username == username && c.Password == password)
            {
                return true;
            }
            return false;
        }

        public int getUserID(string name)
        {
            // First throws when no user has this name, so callers get an exception rather than a
            // default id.
            var c = (from x in db.Users where x.Username == name select x).First();
            int ID = c.UserId;
            return ID;
        }

        public string getAccountType(string name)
        {
            // Returns the Role text of the first user with this name and throws the same way as
            // getUserID when there is none.
            var c = (from x in db.Users where x.Username == name select x).First();
            string type = c.Role;
            return type;
        }

        public void insertNewClient(Client u)
        {
            ph = u.Phone;
            db.Clients.Add(u);
            db.SaveChanges();
        }

        public void insertNewUser(User u)
        {
            int clientID = 0;
            // The role is always overwritten with "Client", whatever the caller set.
            u.Role = "Client";
            try
            {
                // Takes the first client whose Phone equals ph; when none matches, First throws
                // and the catch leaves ClientID at 0.
                var x = (from y in db.Clients where y.Phone == ph select y).First();
                clientID = x.ClientID;
            }
            catch (Exception)
            {
                clientID = 0;
            }
            u.ClientID = clientID;
            db.Users.Add(u);
            db.SaveChanges();
        }

        /// <summary>
        /// Loads every user with the same username and returns true when at least one exists.
        /// </summary>
        public bool checkUserNameAlreadyExistsInDbOrNot(User u)
        {
            var c = from ur in db.Users
                    where ur.Username == u.Username
                    select ur;
            if (c.ToList().Count == 0)
            {
                return false;
            }
            return true;
        }
       
    }
}
