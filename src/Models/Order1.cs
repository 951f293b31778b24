/*
 * Holds the same order-line fields as Order but no Date; Product and User each keep a separate
 * Orders1 collection for these rows.
 */
using System;

namespace EAD_Project_Bootstrap.Models
{
    public class Order1
    {
        public int Id { get; set; }
        public Nullable<int> OrderID { get; set; }
        public Nullable<int> ProductID { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> Quantity { get; set; }
        public Nullable<double> Price { get; set; }
        public Nullable<double> Amount { get; set; }
    
        public virtual Product Product { get; set; }
        public virtual User User { get; set; }
    }
}
