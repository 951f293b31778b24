/*
 * Describes a client record with contact, address and payment fields, plus the users and messages
 * that link to it.
 */
using System.Collections.Generic;

namespace EAD_Project_Bootstrap.Models
{
    public class Client
    {
        public Client()
        {
            // Both collections start empty rather than null, so callers can add related items to a
            // new client straight away.
            this.Users = new HashSet<User>();
            this.Messages = new HashSet<Message>();
        }
    
        public int ClientID { get; set; }
        public string First_Name { get; set; }
        public string Last_Name { get; set; }
        public string Email { get; set; }
        public string Description { get; set; }
        public string Mailling_Address { get; set; }
        public string Payment_Method { get; set; }
        public string Phone { get; set; }
    
        public virtual ICollection<User> Users { get; set; }
        public virtual ICollection<Message> Messages { get; set; }
    }
}
