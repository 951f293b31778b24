/*
 * Reads and writes client records through one VELRANEX_DBEntities context that each repository
 * instance creates and keeps. Inserts, deletes and updates save at once, and the two reads run
 * their queries immediately and return plain lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace EAD_Project_Bootstrap.Models
{
    public interface IClientRepository
    {
        void insertNewClient(Client c);

        List<Client> getClientsFromDb();

        List<Client> getClientsDetails(int id);

        void removeClientsOnBasisofUserID(int id);

        void updateClient(Client c);
    }
    class ClientRepository : IClientRepository
    {
        /// <summary>
        /// Every method uses this one context, so rows read here stay tracked and the next
        /// SaveChanges writes their changes.
        /// </summary>
        VELRANEX_DBEntities db = new VELRANEX_DBEntities();
        public void insertNewClient(Client c)
        {
            db.Clients.Add(c);
            db.SaveChanges();
        }
        public List<Client> getClientsFromDb()
        {
            var list = from b in db.Clients
                       select b;
            return list.ToList();
        }
        /// <summary>
        /// Returns every client whose ClientID equals id, or an empty list when none matches.
        /// </summary>
        public List<Client> getClientsDetails(int id)
        {
            var c = from b in db.Clients
                    where b.ClientID == id
                    select b;
            return c.ToList();
        }
        public void removeClientsOnBasisofUserID(int id)
        {
            var m = from y in db.Clients where y.ClientID == id select y;
            // First throws when no client has this id, so Remove and SaveChanges never run in that
            // case.
            Client c = m.First<Client>();
            db.Clients.Remove(c);
            db.SaveChanges();
        }

        public void updateClient(Client c)
        {
            // Finds the stored row by the incoming ClientID, copies seven fields onto it and
            // saves; ClientID, Users and Messages are left as they are.
            var m = from y in db.Clients where y.ClientID == c.ClientID select y;
            Client p = m.First<Client>();
            p.First_Name = c.First_Name;
            p.Last_Name = c.Last_Name;
            p.Email = c.Email;
            p.Mailling_Address = c.Mailling_Address;
            p.Description = c.Description;
            p.Payment_Method = c.Payment_Method;
            p.Phone = c.Phone;
            db.SaveChanges();
        }
    }
}
