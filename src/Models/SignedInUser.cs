/*
 * Entity for a sign-in record; getTraffic counts these rows, and UserId and DateOrTime may be
 * null.
 */
namespace EAD_Project_Bootstrap.Models
{
    using System;
    
    public partial class SignedInUser
    {
        public int Id { get; set; }
        public Nullable<int> UserId { get; set; }
        public Nullable<System.DateTime> DateOrTime { get; set; }
    
        public virtual User User { get; set; }
    }
}
