/*
 * Holds a catalogue product with a text code ProductID kept apart from the numeric Id, plus
 * category, price, image, texts and availability, and the orders of both kinds that refer to it.
 */
using System;
using System.Collections.Generic;

namespace EAD_Project_Bootstrap.Models
{
    public class Product
    {
        public Product()
        {
            this.Orders = new HashSet<Order>();
            this.Orders1 = new HashSet<Order1>();
        }

        public int Id { get; set; }
        public string ProductID { get; set; }
        public string Category { get; set; }
        public Nullable<double> Price { get; set; }
        public string Image { get; set; }
        public string Description { get; set; }
        public string Overview { get; set; }
        public string Availability { get; set; }

        public virtual ICollection<Order> Orders { get; set; }
        public virtual ICollection<Order1> Orders1 { get; set; }
    }
}
