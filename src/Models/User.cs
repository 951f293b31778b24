using System;
using System.Collections.Generic;

namespace EAD_Project_Bootstrap.Models
{
    public class User
    {
        public User()
        {
            this.Orders = new HashSet<Order>();
            this.Orders1 = new HashSet<Order1>();
        }
    
        public int UserId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Nullable, so a user need not belong to any client.
        /// </summary>
        public Nullable<int> ClientID { get; set; }
        public string Role { get; set; }
        /// <summary>
        /// Non-nullable int, so a user created in code starts at 0 unless it is set.
        /// </summary>
        public int AddedOrNot { get; set; }
    
        public virtual Client Client { get; set; }
        public virtual ICollection<Order> Orders { get; set; }
        public virtual ICollection<Order1> Orders1 { get; set; }
    }
}
