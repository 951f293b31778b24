/*
 * Entity Framework context over the connection string named SellingPointDBEntities1, exposing ads,
 * cities, sign-in records and states. With its initializer set to null, EF never creates or checks
 * that database's schema.
 */
namespace EAD_Project_Bootstrap.Models
{
    using System;
    using System.Data.Entity;
    
    public partial class SellingPointDBEntities1 : DbContext
    {
        static SellingPointDBEntities1()
        {
            Database.SetInitializer<SellingPointDBEntities1>(null);
        }
    
        public SellingPointDBEntities1()
            : base("name=SellingPointDBEntities1")
        {
        }
    
        public virtual DbSet<Ad> Ads { get; set; }
        public virtual DbSet<City> Cities { get; set; }
        public virtual DbSet<SignedInUser> SignedInUsers { get; set; }
        public virtual DbSet<State> States { get; set; }
    }
}
