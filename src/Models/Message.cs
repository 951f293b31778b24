/*
 * Holds a message's sender details and text, optionally linked to a client by the nullable
 * ClientID.
 */
using System;

namespace EAD_Project_Bootstrap.Models
{
    public class Message
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Number { get; set; }
        public string Message1 { get; set; }
        public Nullable<int> ClientID { get; set; }
        public virtual Client Client { get; set; }
    }
}
