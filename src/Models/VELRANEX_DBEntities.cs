/*
 * Second Entity Framework context, over the connection string named VELRANEX_DBEntities, for
 * clients, orders, products and users. A null initializer leaves that schema exactly as EF finds
 * it.
 */
namespace EAD_Project_Bootstrap.Models
{
    using System;
    using System.Data.Entity;
    
    public partial class VELRANEX_DBEntities : DbContext
    {
        static VELRANEX_DBEntities()
        {
            Database.SetInitializer<VELRANEX_DBEntities>(null);
        }
    
        public VELRANEX_DBEntities()
            : base("name=VELRANEX_DBEntities")
        {
        }
    
        public virtual DbSet<Client> Clients { get; set; }
        public virtual DbSet<Order> Orders { get; set; }
        public virtual DbSet<Product> Products { get; set; }
        public virtual DbSet<User> Users { get; set; }
    }
}
